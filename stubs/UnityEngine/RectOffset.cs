// Stand-in for Unity's UnityEngine.RectOffset (plain C# replacement, not Unity).
using System;

namespace UnityEngine
{
    /// <summary>Padding on the four sides of a rectangle.</summary>
    [Serializable]
    public class RectOffset
    {
        [SerializeField] private int m_Left;
        [SerializeField] private int m_Right;
        [SerializeField] private int m_Top;
        [SerializeField] private int m_Bottom;

        /// <summary>
        /// This stub offers only this all-zero constructor; Unity's RectOffset also has one taking
        /// left, right, top and bottom.
        /// </summary>
        public RectOffset()
        {
        }

        public int left { get { return m_Left; } set { m_Left = value; } }
        public int right { get { return m_Right; } set { m_Right = value; } }
        public int top { get { return m_Top; } set { m_Top = value; } }
        public int bottom { get { return m_Bottom; } set { m_Bottom = value; } }

        public int horizontal
        {
            get { return m_Left + m_Right; }
        }

        public int vertical
        {
            get { return m_Top + m_Bottom; }
        }

        public override string ToString()
        {
            return string.Format("RectOffset (l:{0} r:{1} t:{2} b:{3})", m_Left, m_Right, m_Top, m_Bottom);
        }
    }
}
