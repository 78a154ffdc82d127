/*
 * Draws a text outline as four shadow copies offset diagonally in each direction. The offset is
 * scaled by how far best fit shrank the font, so smaller text gets a thinner outline.
 */
using System.Collections.Generic;

namespace UnityEngine.UI
{
    [AddComponentMenu("UI/Effects/BestFit Outline", 15)]
    public class BestFitOutline : Shadow
    {
        protected BestFitOutline()
        { }

        public override void ModifyVertices(List<UIVertex> verts)
        {
            if (IsActive() == false)
            {
                return;
            }

            Text text = GetComponent<Text>();
            float scale = 1;
            if (text && text.resizeTextForBestFit)
            {
                // Example: best fit chose size 20 with a maximum of 41, so scale is 20 / 40 = 0.5,
                // and an effect distance of (1,1) becomes (0.5,0.5).
                scale = (float)text.cachedTextGenerator.fontSizeUsedForBestFit / (text.resizeTextMaxSize - 1);
            }

            var neededCapacity = verts.Count + 4;
            if (verts.Capacity < neededCapacity)
                verts.Capacity = neededCapacity;

            int start = 0;
            int end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, effectDistance.x * scale, effectDistance.y * scale);

            // Each pass starts where the previous range ended, working on the vertices the
            // previous pass appended.
            start = end;
            end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, effectDistance.x * scale, -effectDistance.y * scale);

            start = end;
            end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, -effectDistance.x * scale, effectDistance.y * scale);

            start = end;
            end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, -effectDistance.x * scale, -effectDistance.y * scale);
        }
    }
}
