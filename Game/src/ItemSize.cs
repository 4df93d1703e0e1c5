/// <summary>
/// Size of the side-menu buttons as set on AfMenuController in its view.
/// </summary>
[System.Serializable]
public class ItemSize
{
}
