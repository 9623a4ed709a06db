public class Menu
{
    /// <summary>
    /// The text box's one item.
    /// </summary>
    public const int ITEM_INDEX_TEXT_1 = 0;
}
