using UnityEngine;

/// <summary>
/// Shows on its UISprite the image for the player's language.
/// </summary>
public class UISpriteNative : MonoBehaviour
{
	public string defaultImageName;
	public string chineseImageName;

	public void Reset()
	{
		UISprite sprite = GetComponent<UISprite>();
		if (sprite != null)
		{
			sprite.spriteName = (GD.GetLang() == Language.LANGUAGE_CHINESE) ? chineseImageName : defaultImageName;
		}
	}
}
