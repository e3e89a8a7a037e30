/*
 * Recolours a UI element's vertices by height, blending from bottomColor at the lowest vertex to
 * topColor at the highest.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Simple vertical gradient.  Mutiplies the final color by the supplied gradient.
/// </summary>
[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseVertexEffect
{
    [SerializeField]
    private Color32 topColor = Color.white;

    [SerializeField]
    private Color32 bottomColor = Color.black;

    public override void ModifyVertices(List<UIVertex> vertexList)
    {
        if (!IsActive())
        {
            return;
        }

        int count = vertexList.Count;
        if (count == 0)
        {
            return;
        }


			float bottomY, topY;
			float uiElementHeight;
			
			bottomY = vertexList[0].position.y;
			topY = vertexList[0].position.y;
			
			// One pass finds the lowest and highest y; the first vertex seeds both, so else-if
			// can't miss a value.
			for (int i = 1; i < count; i++) {
				float v = vertexList [i].position.y;
				if (v > topY) {
					topY = v;
				} else if (v < bottomY) {
					bottomY = v;
				}
			}
			
			uiElementHeight = topY - bottomY;
			
			for (int i = 0; i < count; i++) {
				UIVertex vertex = vertexList [i];

				// Example: with bottomY 0 and topY 100, a vertex at y 25 gets the colour a quarter
				// of the way from bottomColor to topColor.
				vertex.color = Color32.Lerp (bottomColor, topColor, (vertex.position.y - bottomY) / uiElementHeight);
				vertexList [i] = vertex;
			}
    }



}
