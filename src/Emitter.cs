/*
 * Spawns prefab instances at random points inside the BoxColliders found under mRegion, and tracks
 * them so the next reset or a Remove can destroy them. ResetEmitter first has ResetRealObjectKind
 * choose the toy kinds from the base prefabs and the bought prefabs. That choice depends on the
 * catch state held in GD, and the method also writes its random picks back into GD. Each chosen
 * kind is then spawned once, and the remaining slots up to mMaxCount are filled with random kinds.
 * Finally, every spawned object that has a rigidbody gets an upward push.
 */
using UnityEngine;
using System.Collections;

public class Emitter : MonoBehaviour {
	
	public GameObject mCollider;
	public GameObject mRegion;
	public GameObject[] mObjectKinds;
	public GameObject[] mBuyObjectKinds;
	public int		mMaxCount = 10;
	
	private ArrayList mObjects;
	private ArrayList mRealObjectKind;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Enabled state is the active flag of mCollider, so it reads false when no collider is
	/// assigned. The setter does nothing without a collider and only toggles, recursively, when the
	/// state actually changes.
	/// </summary>
	public bool isEnabled{
		get{ return (mCollider && mCollider.active); }
		set{ 
			if(!mCollider)
			{
				return;
			}
			if( mCollider.active != value )
			{
				mCollider.SetActiveRecursively( value );
		
			}
		}
	}
	
	/// <summary>
	/// Without mRegion there is nothing to spawn into, so nothing is reset and the old spawns stay.
	/// </summary>
	public void ResetEmitter(){

		if( !mRegion )
		{
			return;	
		}
		isEnabled = true;
		// The kinds must be chosen before spawning, because both spawn loops read mRealObjectKind.
		ResetRealObjectKind();
		if (mObjects == null){
			
			mObjects = new ArrayList();
		}
		else{
			
			for(int i=0;i<mObjects.Count;i++)
			{
				GameObject obj = (GameObject)mObjects[i];
				// Instances from the previous reset are destroyed before the list is cleared, so
				// none are left untracked in the scene.
				Object.DestroyObject(obj);
			}
			
			mObjects.Clear();
		}
			
		if( mObjects.Count == 0 && mRealObjectKind.Count > 0 )
		{
				
			BoxCollider[] box_array = 
				mRegion.GetComponentsInChildren<BoxCollider>();
			
			if( box_array.Length > 0 )
			{
				ArrayList pool_box = new ArrayList();
				for(int i=0;i < box_array.Length;i++)
				{
					// A BoxCollider on the emitter's own GameObject is excluded from the spawn
					// boxes.
					if( box_array[i].gameObject != this.gameObject )
					{
						pool_box.Add( box_array[i] );	
					}
				}
					
				if( pool_box.Count > 0 )
				{
					// The first pass spawns exactly one object per chosen kind, whatever mMaxCount
					// is.
					for(int i=0;i<mRealObjectKind.Count;i++)
					{						
						int randomIndex = Random.Range(0, pool_box.Count);	
						if (randomIndex >= pool_box.Count){
							
							randomIndex = 0;	
						}
					
						BoxCollider box = (BoxCollider)pool_box[randomIndex];

						// Offsets use half the size, so the point stays in the box: x and z fall in
						// [-size/2, size/2] and y in [0, size/2] from the center. With size.x 2, x
						// ranges over [-1, 1].
						Vector3 pos = new Vector3(
							box.size.x * Random.Range( -0.5f, 0.5f ),
							box.size.y * Random.Range( 0.0f, 0.5f ),
							box.size.z * Random.Range( -0.5f, 0.5f ));
					
						pos = box.center + pos;
						// The offset is in the box's local space, so the center is added before
						// TransformPoint converts the point to world space.
						pos = box.transform.TransformPoint( pos );
					
						GameObject obj = null; 
						if( mRealObjectKind[ i ] != null )
						{
							obj = (GameObject)Instantiate( 
								(GameObject)mRealObjectKind[ i ], 
								pos, Quaternion.identity );	
						}
						// A null entry is still stored when the kind is null. The force loop below
						// skips those entries.
						mObjects.Add (obj);							
						
					}
					// The second pass fills up to mMaxCount. With 4 kinds and mMaxCount 10, it
					// adds 6 more, for 10 in all; when there are at least mMaxCount kinds, it adds
					// none.
					for(int i=0;i <mMaxCount - mRealObjectKind.Count;i++)
					{						
						int randomIndex = Random.Range(0, pool_box.Count);	
						if (randomIndex >= pool_box.Count){
							
							randomIndex = 0;	
						}
					
						BoxCollider box = (BoxCollider)pool_box[randomIndex];

						Vector3 pos = new Vector3(
							box.size.x * Random.Range( -0.5f, 0.5f ),
							box.size.y * Random.Range( 0.0f, 0.5f ),
							box.size.z * Random.Range( -0.5f, 0.5f ));
					
						pos = box.center + pos;
						pos = box.transform.TransformPoint( pos );
					
						GameObject obj = null; 
						// Kinds for the fill objects are drawn with repeats allowed.
						int index = Random.Range(0, mRealObjectKind.Count);
						if (index >= mRealObjectKind.Count){
							
							index = 0;	
						}
						if( mRealObjectKind[ index ] != null )
						{
							obj = (GameObject)Instantiate( 
								(GameObject)mRealObjectKind[ index ], 
								pos, Quaternion.identity );	
						}
						mObjects.Add (obj);							
						
					}
					
				}
				
			}	
		}
		
		if(mObjects.Count > 0 ){
			for(int i=0;i<mObjects.Count;i++){
				GameObject obj = (GameObject)mObjects[i];
				if( obj != null && obj.rigidbody )
				{
					obj.rigidbody.AddForce( Vector3.up * 10 );
				}
			}
		}
	}
	
	/// <summary>
	/// Destroys obj only if this emitter tracks it, and removes only the first matching entry.
	/// </summary>
	public void Remove( GameObject obj ){
		
		if( obj == null )
		{
			return;	
		}
		for(int i=0;i<mObjects.Count;i++)
		{
			GameObject gameObj = (GameObject)mObjects[i];
			if( obj == gameObj )
			{
				mObjects.RemoveAt( i );
				Object.DestroyObject( obj );
				break;
			}
		}
	}
	
	/// <summary>
	/// Builds mRealObjectKind with one entry per slot of GD.mCatchToyKindIndex. A flagged slot
	/// keeps its recorded toy type, and an unflagged slot gets a random unused kind.
	/// </summary>
	void ResetRealObjectKind(){
		if (mRealObjectKind == null){
			mRealObjectKind = new ArrayList();
		}
		mRealObjectKind.Clear();
		
		// Calls GD.ResetCatchToyKind when no kind is caught or all kinds are caught, before the
		// slots are read.
		if (!GD.IsAnyKindCatch() || GD.IsAllKindCatch()){
			
			GD.ResetCatchToyKind();
		}
		
		ArrayList used_index_list = new ArrayList();
		int i,j,ii;
		int selectedIndex;
		bool selected = false;
		ArrayList UsableList = new ArrayList();
		
		for(i=0; i < mObjectKinds.Length; i++){
			UsableList.Add(mObjectKinds[i]);
		}
		
		// Adds one bought prefab for each set GD.mBuyToyItemState entry: the first whose
		// Toy.mToyType equals the matching GD.mBuyToyItemName.
		for(i=0; i < GD.mBuyToyItemState.Length;i++){
			if (GD.mBuyToyItemState[i]){

				for(j=0;j < mBuyObjectKinds.Length;j++){

					if (mBuyObjectKinds[j].GetComponent<Toy>().mToyType == GD.mBuyToyItemName[i]){

						UsableList.Add(mBuyObjectKinds[j]);
						break;
					}
				}
			}
		}
		
		//Exclude exchanged Toys
		for(i=0; i < GD.mCatchToyKindIndex.Length; i++){
			if (GD.mCatchToyKindState[i]){
				
				// Records the UsableList index of each flagged slot's toy, so the random picks
				// below cannot repeat those kinds.
				for(j=0; j < UsableList.Count; j++){
					
					Toy toy = ((GameObject)UsableList[j]).GetComponent<Toy>();
					
					if (toy != null){
						
						
						if (toy.mToyType == GD.KEY_TOYTYPE[GD.mCatchToyKindIndex[i]]){
							
							selectedIndex = j;
							used_index_list.Add(selectedIndex);
							break;
							
						}
						
					}
					
				}
				
			}
			
		}
		
		for(i=0; i < GD.mCatchToyKindIndex.Length; i++){
			
			if (GD.mCatchToyKindState[i]){
				
				for(j=0; j < UsableList.Count; j++){
					
					Toy toy = ((GameObject)UsableList[j]).GetComponent<Toy>();
					
					if (toy != null){
						
						if (toy.mToyType == GD.KEY_TOYTYPE[GD.mCatchToyKindIndex[i]]){

							mRealObjectKind.Add(UsableList[j]);
							break;	
						}
						
					}
					
				}
				
			}
			else {
				
				// Draws until it finds an index not yet in used_index_list, so it only ends once
				// UsableList has an index that is not used.
				while(true){
					
					selectedIndex = Random.Range(0, UsableList.Count);
				
					if(selectedIndex < UsableList.Count){
						
						selected = false;
						for(j=0;j < used_index_list.Count;j++)
						{
							if( ((int)used_index_list[j]) == selectedIndex )
							{
								selected = true;
								break;
							}
						}
						if( !selected )
						{
							// random toy,show
							mRealObjectKind.Add(UsableList[selectedIndex]);
							// save the toy type
							
							Toy toy = ((GameObject)UsableList[selectedIndex]).GetComponent<Toy>();
							
							if (toy != null){
							
								for(ii=0;ii < GD.KEY_TOYTYPE.Length;ii++)
								{
									if (GD.KEY_TOYTYPE[ii] == toy.mToyType){
								
										// Writes the picked kind's position in GD.KEY_TOYTYPE into
										// slot i, in the same form the flagged slots use for
										// lookup.
										GD.mCatchToyKindIndex[i]  = (ushort)ii;
										break;
									}
								}
							
							}
							
							// Marking the index as used keeps later slots from picking the same
							// kind.
							used_index_list.Add(selectedIndex);
							break;
							
						}
					}
					
				}
			}
		}
		
	}
}
