// The items that GameCore keeps in PlayerPrefs under their names.
public enum ItemType
{
	LIFE
}
