/*
 * Extension helpers for Unity colours and transforms. Each position helper reads the current local
 * or world position, changes one axis and writes the whole vector back, because
 * Transform.localPosition returns a copy.
 */
using UnityEngine;

namespace Think
{
    public static class MyTool
    {
        /// <summary>
        /// A colour from channel values of 0-255.
        /// </summary>
        public static Color GetColor(float r, float g, float b, float a)
        {
            // Each channel is divided by 255, so GetColor(255, 128, 0, 255) gives about (1, 0.502,
            // 0, 1).
            return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
        }

        public static void AddLocalPositionX(this Transform t, float x)
        {
            t.localPosition = t.localPosition + new Vector3(x, 0, 0);
        }

        public static void AddLocalPositionZ(this Transform t, float z)
        {
            t.localPosition = t.localPosition + new Vector3(0, 0, z);
        }

        public static void SetLocalPositionY(this Transform t, float y)
        {
            Vector3 p = t.localPosition;
            p.y = y;
            t.localPosition = p;
        }

        public static void SetPositionY(this Transform t, float y)
        {
            Vector3 p = t.position;
            p.y = y;
            t.position = p;
        }
    }
}
