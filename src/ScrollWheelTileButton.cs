using UnityEngine;

public class ScrollWheelTileButton : MonoBehaviour
{
    public ScrollWheelTile scrollWheelTile;

    /// <summary>
    /// Button hook that hands the press to its tile.
    /// </summary>
    public void Click()
    {
        scrollWheelTile.ScrollToThis();
    }
}
