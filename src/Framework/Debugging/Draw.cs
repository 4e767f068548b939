using UnityEngine;

namespace Framework.Debugging
{
    public static class Draw
    {
        /// <summary>
        /// A small cross at point along the x, y and z axes.
        /// </summary>
        public static void Axis(Vector3 point)
        {
            Line(point - Vector3.right * 0.5f, point + Vector3.right * 0.5f, new Color(1, 0, 0));
            Line(point - Vector3.up * 0.5f, point + Vector3.up * 0.5f, new Color(0, 1, 0));
            Line(point - Vector3.forward * 0.5f, point + Vector3.forward * 0.5f, new Color(0, 0, 1));
        }

        public static void Line(Vector3 from, Vector3 to, Color color)
        {
            Debug.DrawLine(from, to, color);
        }
    }
}
