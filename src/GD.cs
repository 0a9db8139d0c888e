/*
 * Keeps the game's shared state in static fields: scene names, money and play counters, per-toy
 * catch counts, designations, bought items and scenes, the daily attendance streak, and sound
 * settings. Load reads the persistent values from PlayerPrefs once per run, and Save writes the
 * same keys back. UpdateRecords clamps the counters and then calls Save. Successed, Failed,
 * CheckContinuousDay and CheckEnterSceneMoney all change state and then call UpdateRecords. Many
 * arrays are parallel, so entry i of one belongs with entry i of its key or name array. The fail
 * checks compare a roll from 0 to 99 against the rate fields.
 */
using UnityEngine;
using System;

public class GD : MonoBehaviour {

    // scene
    
    // Loading
    public static string SCN_LOGO = "scnLogo";      // 첫씬 제작회사 타이틀
    public static string SCN_LOADING = "scnLoading";    // 게임실행화면
    
    public static string SCN_STATION  = "scnStation";   // 광장씬
    public static string SCN_STORE  = "scnStore";       // 상점씬
    public static string SCN_RESULT  = "scnResult";     // 결과씬
    public static string SCN_SELECT  = "scnSelect";     // 롱기 선택씬
    public static string SCN_RACE00  = "scnRace00";     // ㅇㅜ리는행복해씬   
    public static string SCN_RACE01  = "scnRace01";     // ㄹㅏ푼젤  
    public static string SCN_RACE02  = "scnRace02";     // ㅈㅓㄱㅆㅓ
    public static string SCN_RACE03  = "scnRace03";     // 몽글몽글스킨
    
    // records
    public static int mVer = 100;           // 버젼
    public static int mMoney = 100;         // 돈
    public static int mPlayCnt = 0;         // 플레이 카운트
    public static int mSuccessCnt = 0;      // 성공카운트
    /// <summary>
    /// The three rates are percentages tested against Percent(), which returns 0 to 99, so a rate
    /// of 5 fails on rolls 0 to 4, which is 5 chances in 100.
    /// </summary>
    public static int mLiftFailRate = 5;    // 위로 올리는 실패확률
    public static int mMoveFailRate = 5;    // 수평 이동하는 실패확률
    public static int mFallFailRate = 20;   // 아래로 추락하는 실패확률
    
    public static bool mSound = true;
    public static bool mMusic = true;
    
    /// <summary>
    /// Only the end of Load sets this flag. Until then GetLang recomputes the language from the
    /// system on every call, and Load does nothing once the flag is set.
    /// </summary>
    private static bool mInited = false;
    private static Language mLanguage = Language.LANGUAGE_ENGLISH;
    /// <summary>
    /// These strings are PlayerPrefs keys. Renaming one makes Load fall back to defaults and leaves
    /// the old saved value unread.
    /// </summary>
    private static string KEY_VER = "Ver";
    private static string KEY_MONEY = "Money";
    private static string KEY_SOUND = "Sound";
    private static string KEY_MUSIC = "Music";


    // toy
    public static string[] KEY_TOYTYPE = new string[]{
        "A001", "A002", "A003", "A004", "A005", 
        "A006", "A007", "A008", "A009", "A010", 
        "A011", "A012", "A013", "A014", "A015", 
        "A016", "A017", "A018", "A019", "A020", 
        "A021"
    };    //토이타입
    
    /// <summary>
    /// Indexed in step with KEY_TOYTYPE, as are TOY_RESULT and TOY_RESULT_BG, so the entry at a
    /// toy's index selects its result assets.
    /// </summary>
    public static string[] RESULT_BG = new string[]{
        "A001a", "A002a", "A003a", "A004a", "A005a", 
        "A006a", "A007a", "A008a", "A009a", "A010a", 
        "A011a", "A012a", "A013a", "A014a", "A015a", 
        "A016a", "A017a", "A018aa", "A019a", "A020a", 
        "A021a"
    };   //토이별 결과창 배경
    
    public static string[] TOY_RESULT = new string[]{
        "B001", "B002", "B003", "B004", "B005", 
        "B006", "B007", "B008", "B009", "B010", 
        "B011", "B012", "B013", "B014", "B015", 
        "B016", "B017", "B018", "B019", "B020", 
        "B021"
    };    //토이별 결과창 제어
    
    public static string[] TOY_RESULT_BG = new string[]{
        "B001a", "B002a", "B003a", "B004a", "B005a", 
        "B006a", "B007a", "B008a", "B009a", "B010a", 
        "B011a", "B012a", "B013a", "B014a", "B015a", 
        "B016a", "B017a", "B018aa", "B019a", "B020a", 
        "B021a"
    };   //토이별 결과창 마운트 해제용
    
    /// <summary>
    /// The length must equal KEY_TOYTYPE.Length, because Load, Save and Successed index this array
    /// with KEY_TOYTYPE positions.
    /// </summary>
    public static int[] mToyCount = new int[21];   //획득한 토이 카운트

    // 획득한 토이 종류 리스트
    public static ushort[] mCatchToyKindIndex = new ushort[4];    //획득한 토이 인덱스
    public static bool[] mCatchToyKindState = new bool[4];      //획득한 토이의 상태
    public static ushort mAllCatchMoney = 100; //모든 토이를 획득했을 때 준 금액


    // 호칭
    public static string[] KEY_DESIGNATION = new string[]{
        "First", "Second", "Third", "Fourth", "Fifth",
        "Sixth"
    };     //호칭

    /// <summary>
    /// Same length as KEY_DESIGNATION. Failed sets one entry from the length of the success streak,
    /// and Load and Save persist each entry as 0 or 1.
    /// </summary>
    public static bool[] mDesignationState = new bool[]{
        false, false, false, false, false,
        false
    };     //호칭 획득 상태
    public static ushort mContinuousSuccessCount = 0;       //연속으로 획득 성공한 횟수
    public static bool mContinuousSuccess = false;          //연속으로 획득 성공한 상태


    // 구매한 아이템 이름
    public static string[] KEY_BUYTOYITEM = new string[]{
        "BuyItem1", "BuyItem2", "BuyItem3",
        "BuyItem4", "BuyItem5", "BuyItem6"
    };   //구매한 아이템 이름

    /// <summary>
    /// Parallel to KEY_BUYTOYITEM, mBuyToyItemState and mBuyToyItemPrice. Only the bought state is
    /// persisted, while the names and prices come from these initializers.
    /// </summary>
    public static string[] mBuyToyItemName = new string[]{
        "A020", "A019", "A005", 
        "A004", "A013", "A003"
    };        //구매할  아이템 이름

    public static bool[] mBuyToyItemState = new bool[]{
        false, false, false, 
        false, false, false
    };        //구매한 아이템 상태

    public static ushort[] mBuyToyItemPrice = new ushort[]{
        200, 200, 200,
        200, 200, 200
    };   //구매한 아이템 가격
    


    //구매한 씬 배경
    public static string[] KEY_BUYSCENE = new string[]{
        "Scene0", "Scene1", "Scene2", "Scene3"
    };         //씬 배경 구매
    
    /// <summary>
    /// Entry 0 starts true, and Load forces it back to true after reading saved values, so the
    /// first scene counts as owned even if nothing was saved.
    /// </summary>
    public static bool[] mBuySceneState = new bool[]{
        true, false, false, false
    };         //씬 배경 상태
    
    public static ushort[] mBuyScenePrice = new ushort[]{
        0, 200, 300, 400
    };       //씬 배경 가격

    public static ushort[] mBuySceneMark = new ushort[]{
        1, 2, 2, 2
    };
    

    // check continuous day
    public static string KEY_CONTINUOUSDAY = "ContiniuousDay"; //연속출석
    public static string KEY_LASTDAY       = "LastDay";       //마지막날
    public static ushort mContinuousDay = 0;                    //연속출석일수
    /// <summary>
    /// Holds a DateTime.ToBinary value. Save stores it as a decimal string, and CheckContinuousDay
    /// turns it back with DateTime.FromBinary.
    /// </summary>
    public static long mLastDay = 0;                            //마지막 출석날짜
    /// <summary>
    /// Indexed by streak day minus one. Day 1 pays 100 and day 6 pays 300, and every day after the
    /// sixth reuses the last entry, 300.
    /// </summary>
    public static ushort[] mContinuousDayMoney = new ushort[]{
        100, 110, 120, 130, 200, 300
    };       //연속출석에 따른 금액


    // 으쌰으쌰
    public static int PUT_MONEY_CNT = 1;    //끌어올리기 1회
    public static int REFRESH_MONEY_CNT = 3;    //초기화 3회
    
    
    
    // 획득한 토이 인덱스
    public static int mToySuccessIndex = -1;
    
    // 토이 결과창
    public static short mToyResultPos = -1;      //획득한 토이
    
    
    
    
    ///////////////////////////////////////////////////////////////////////////////
    public static Language GetLang() {
        if (!mInited) {
            // Chinese system language selects Chinese, and every other language selects English.
            mLanguage = Application.systemLanguage == SystemLanguage.Chinese ? Language.LANGUAGE_CHINESE : Language.LANGUAGE_ENGLISH;
        }
        
        return mLanguage;
    }
    
    public static void UpdateRecords() {
        // The clamps keep money and play count non-negative and cap successes at plays. For
        // example, mPlayCnt 3 with mSuccessCnt 5 leaves 3 successes before saving.
        mMoney = Mathf.Max(mMoney, 0);
        mPlayCnt = Mathf.Max(mPlayCnt, 0);
        mSuccessCnt = Mathf.Min(mPlayCnt, mSuccessCnt);
        
        Save();
    }

    /// <summary>
    /// Finds the caught toy's type string in KEY_TOYTYPE. On a match it bumps that toy's count and
    /// the success count, saves, stores the index in mToySuccessIndex and extends the streak. A
    /// null object, a missing Toy component or an unknown type changes nothing.
    /// </summary>
    public static void Successed(GameObject obj) {
        if (obj == null ) {
            return;
        }
        
        Toy toy = obj.GetComponent<Toy>();
        if (toy == null) {
            return;
        }

        for (int i = 0; i < GD.KEY_TOYTYPE.Length; i++) {
            if (GD.KEY_TOYTYPE[i] == toy.mToyType) {
                ++mToyCount[i];
                
                ++mSuccessCnt;
                UpdateRecords();
                
                mToySuccessIndex = i;

                mContinuousSuccess = true;  //연속 획득 상태 true
                ++mContinuousSuccessCount;  //연속 획득한 횟수 +1
                
                Debug.Log("Updated toy count GD::Successed");
                return;
            }
        }
        
        Debug.Log("Has not toy type in GD::Successed");
    }

    //호칭 업데이트
    public static void Failed() {
        // After a streak, this awards the designation matching its length and then clears the
        // streak. A streak of 1 sets index 0 and a streak of 3 sets index 2. A streak of 6 or more
        // sets the last index, 5. The save runs before the reset, and the streak fields are not
        // persisted anyway.
        if(mContinuousSuccess) {
            int index = mContinuousSuccessCount < GD.mDesignationState.Length
                ? mContinuousSuccessCount - 1
                : mDesignationState.Length - 1;
            mDesignationState[index] = true;
            UpdateRecords();

            mContinuousSuccess = false; //연속 획득 false
            mContinuousSuccessCount = 0;    //연속 획득 카운트 0
        }
    }
    

    
    /// <summary>
    /// Each read passes the field's current value as the default, so a key that was never saved
    /// keeps the initializer value.
    /// </summary>
    public static void Load() {
        if (mInited) {
            return;
        }
        
        GetLang();
        
        mVer = PlayerPrefs.GetInt(KEY_VER, mVer);
        // In the Windows editor the saved money is not read, so mMoney starts at its initializer
        // every run, although Save still writes it.
        if ( Application.platform != RuntimePlatform.WindowsEditor ) {
            mMoney = Mathf.Max(PlayerPrefs.GetInt(KEY_MONEY, mMoney), 0);
        }
        
        for (int i = 0; i < KEY_TOYTYPE.Length; i++) {
            // A negative saved count is clamped to 0.
            mToyCount[i] = Mathf.Max(PlayerPrefs.GetInt(KEY_TOYTYPE[i], mToyCount[i]), 0);
        }
        
        for (int i = 0; i < KEY_DESIGNATION.Length; i++) {
            // Flags are stored as ints, and any value above 0 reads as true.
            mDesignationState[i] = PlayerPrefs.GetInt(KEY_DESIGNATION[i], 0) > 0 ? true : false;
        }
        
        for (int i = 0; i < KEY_BUYTOYITEM.Length; i++) {
            mBuyToyItemState[i] = PlayerPrefs.GetInt(KEY_BUYTOYITEM[i], 0) > 0 ? true : false;
        }
        
        for (int i = 0; i < KEY_BUYSCENE.Length; i++) {
            mBuySceneState[i] = PlayerPrefs.GetInt(KEY_BUYSCENE[i], 0) > 0 ? true : false;
        }
        
        mBuySceneState[0] = true;
        
        mContinuousDay = (ushort)PlayerPrefs.GetInt(KEY_CONTINUOUSDAY, 0);
        string lastDay = PlayerPrefs.GetString(KEY_LASTDAY);
        // With no saved date, the last day is set to 24 hours ago. The first CheckContinuousDay of
        // that day then sees a one-day gap and pays the day-1 reward of 100.
        if (string.IsNullOrEmpty(lastDay)) {
            DateTime todayTime = DateTime.Now;
            TimeSpan ts = new TimeSpan(1, 0, 0, 0);
            mLastDay = todayTime.Subtract(ts).ToBinary();
        }
        else {
            mLastDay = Convert.ToInt64(lastDay);
        }

        // Sound and music default to on (1) when nothing is saved.
        mSound = PlayerPrefs.GetInt(KEY_SOUND, 1) > 0 ? true : false;
        mMusic = PlayerPrefs.GetInt(KEY_MUSIC, 1) > 0 ? true : false;
        
        mInited = true;
    }
    
    /// <summary>
    /// Writes every key that Load reads, including money even in the editor, then flushes with
    /// PlayerPrefs.Save.
    /// </summary>
    public static void Save() {
        PlayerPrefs.SetInt(KEY_VER, mVer);
        PlayerPrefs.SetInt(KEY_MONEY, mMoney);
        
        for (int i = 0; i < KEY_TOYTYPE.Length; i++) {
            PlayerPrefs.SetInt(KEY_TOYTYPE[i], mToyCount[i]);
        }
        
        for (int i = 0; i < KEY_DESIGNATION.Length; i++) {
            PlayerPrefs.SetInt(KEY_DESIGNATION[i], mDesignationState[i] ? 1 : 0);
        }
        
        for (int i = 0; i < KEY_BUYTOYITEM.Length; i++) {
            PlayerPrefs.SetInt(KEY_BUYTOYITEM[i], mBuyToyItemState[i] ? 1 : 0);
        }
        
        for (int i = 0; i < KEY_BUYSCENE.Length; i++) {
            PlayerPrefs.SetInt(KEY_BUYSCENE[i], mBuySceneState[i] ? 1 : 0);
        }
        
        PlayerPrefs.SetInt(KEY_CONTINUOUSDAY, mContinuousDay);
        PlayerPrefs.SetString(KEY_LASTDAY, mLastDay.ToString());

        PlayerPrefs.SetInt(KEY_SOUND, mSound ? 1 : 0);
        PlayerPrefs.SetInt(KEY_MUSIC, mMusic ? 1 : 0);

        PlayerPrefs.Save();
    }

    static int Percent() {
        // The int overload of Random.Range excludes its upper bound, so the value is 0 to 9999.
        // Because 10000 divides evenly by 100, the result is a uniform 0 to 99.
        return UnityEngine.Random.Range(0, 10000) % 100;
    }
        
    public static bool IsLiftFail() {
        return Percent() < mLiftFailRate;
    }
    
    public static bool IsMoveFail() {
        return Percent() < mMoveFailRate;
    }
    
    public static bool IsFallFail() {
        return Percent() < mFallFailRate;
    }
    
    
    /// <summary>
    /// Returns true only when all four per-round catch flags are set, while IsAnyKindCatch needs
    /// just one.
    /// </summary>
    public static bool IsAllKindCatch() {
        for (int i = 0; i < GD.mCatchToyKindState.Length; i++) {
            if (!GD.mCatchToyKindState[i]) {
                return false;
            }
        }
        
        return true;
    }
    
    public static bool IsAnyKindCatch() {
        for (int i = 0; i < GD.mCatchToyKindState.Length; i++) {
            if (GD.mCatchToyKindState[i]) {
                return true;
            }
        }
        
        return false;
    }
    
    /// <summary>
    /// Clears the round's catch tracking and the play and success counters without saving them.
    /// They reach PlayerPrefs only at the next UpdateRecords.
    /// </summary>
    public static void ResetCatchToyKind() {
        for (int i = 0; i < mCatchToyKindState.Length; i++) {
            mCatchToyKindState[i] = false;
        }
        
        for (int i = 0; i < mCatchToyKindIndex.Length; i++) {
            mCatchToyKindIndex[i] = 0;
        }
        
        mPlayCnt = 0;
        mSuccessCnt = 0;
    }

    /// <summary>
    /// Compares the last recorded day with today. For example, a last day of DayOfYear 63 and today
    /// 64 in the same year is consecutive. So is Dec 31 followed by Jan 1 of the next year, through
    /// the second clause. A consecutive day grows the streak, pays money and returns true. A longer
    /// gap resets the streak to 0. The same day changes neither the streak nor the money.
    /// </summary>
    public static bool CheckContinuousDay() {
        bool bContinuous = false;

        DateTime lastDt = DateTime.FromBinary(mLastDay);
        DateTime currDt = DateTime.Now;
        if ((currDt.Year == lastDt.Year && currDt.DayOfYear - lastDt.DayOfYear == 1) ||
            (lastDt.Month == 12 && lastDt.Day == 31 && currDt.Year - lastDt.Year == 1 && currDt.DayOfYear == 1)) {

            ++mContinuousDay;
            // A streak of 5 pays mContinuousDayMoney[4], which is 200, and a streak of 9 pays the
            // last entry, 300.
            ushort money = mContinuousDay <= mContinuousDayMoney.Length ? mContinuousDayMoney[mContinuousDay - 1] : mContinuousDayMoney[mContinuousDayMoney.Length - 1];
            mMoney += money;

            bContinuous = true;
        }
        else if (currDt.Year != lastDt.Year || currDt.DayOfYear != lastDt.DayOfYear) {
            if (mContinuousDay > 0) {
                mContinuousDay = 0;
            }
        }
        
        // The date moves to now on every path and is then saved, so a second call on the same day
        // falls through both branches.
        mLastDay = currDt.ToBinary();
        UpdateRecords();

        return bContinuous;
    }

    public static bool CheckEnterSceneMoney() {
        // A player with less than 20 money receives 20, which is saved, and the method reports
        // true.
        if (mMoney < 20) {
            mMoney += 20;
            UpdateRecords();

            return true;
        }

        return false;
    }
}
