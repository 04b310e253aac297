/*
 * Tints a UI Graphic's vertices with a two-color gradient along y or x. ModifyMesh scans the
 * vertex stream for the minimum and maximum coordinate on the chosen axis. It then colors each
 * vertex by lerping from EndColor at the minimum to StartColor at the maximum, shifted by Offset.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : UnityEngine.UI.BaseMeshEffect
{
    public enum Type
    {
        Vertical,
        Horizontal
    }

    [SerializeField]
    public Type GradientType;

    [SerializeField]
    private Color32 StartColor = Color.white;

    [SerializeField]
    private Color32 EndColor = Color.black;

    [Range(-1.5f, 1.5f)]
    [SerializeField]
    public float Offset = 0f;

    public override void ModifyMesh(UnityEngine.UI.VertexHelper helper)
    {
        // Nothing is tinted when the effect is disabled or the mesh has no vertices.
        if (!IsActive() || helper.currentVertCount == 0)
            return;
        
        List<UIVertex> verts = new List<UIVertex>();
        // This stream copy is used only to find the bounds; colors are written to the helper's own
        // vertices through PopulateUIVertex and SetUIVertex.
        helper.GetUIVertexStream(verts);
        
        int count = verts.Count;
        
        switch (GradientType)
        {
            case Type.Vertical:
                {
                    float min = verts[0].position.y, max = verts[0].position.y, y = 0;

                    // Index 0 seeds min and max, so the loop stops at 1. The else-if is enough
                    // because a value above max cannot also be below min.
                    for (int i = count - 1; i >= 1; --i)
                    {
                        y = verts[i].position.y;
                        if (y > max)
                            max = y;
                        else if (y < min)
                            min = y;
                    }

                    float yDist = 1/ (max - min);
                    
                    UIVertex vertex = new UIVertex();
                    for (int i = 0; i < helper.currentVertCount; i++)
                    {
                        helper.PopulateUIVertex(ref vertex, i);

                        // Color32.Lerp clamps t to 0..1, so Offset shifts the band. With min 0,
                        // max 100, a vertex at y 25 and Offset 0.25, t is 0 and the vertex is pure
                        // EndColor; with Offset -0.5 the same vertex gets t 0.75.
                        vertex.color = Color32.Lerp(EndColor, StartColor, ((vertex.position.y- min) *yDist) - Offset); 
                        helper.SetUIVertex(vertex, i);
                    }
                }
                break;
            
            case Type.Horizontal:
                {
                    float min = verts[0].position.x, max = verts[0].position.x, x = 0;

                    for (int i = count - 1; i >= 1; --i)
                    {                        
                        x = verts[i].position.x;
                        if (x > max)
                            max = x;
                        else if (x < min)
                            min = x;
                    }

                    float xDist = 1 / (max - min);
                    
                    UIVertex vertex = new UIVertex();
                    for (int i = 0; i < helper.currentVertCount; i++)
                    {
                        helper.PopulateUIVertex(ref vertex, i);

                        // Same mapping as the vertical case, applied along x.
                        vertex.color = Color32.Lerp(EndColor, StartColor, ((vertex.position.x - min) * xDist) - Offset);
                        helper.SetUIVertex(vertex, i);
                    }
                    break;
                }
            }
        
    }
}
