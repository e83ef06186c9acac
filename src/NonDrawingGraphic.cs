/*
 * A UI Graphic that builds an empty mesh and ignores dirty marks, so it takes part in raycasts
 * without drawing anything.
 */
using UnityEngine.UI;

public class NonDrawingGraphic : Graphic
{
    public override void SetMaterialDirty() { }
    public override void SetVerticesDirty() { }

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
    }
}
