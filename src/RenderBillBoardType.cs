/// <summary>
/// Three billboard orientation modes with explicit integer values 0 to 2.
/// </summary>
public enum RenderBillBoardType
{
    Normal = 0,
    Horizontal = 1,
    Vertical = 2,
}
