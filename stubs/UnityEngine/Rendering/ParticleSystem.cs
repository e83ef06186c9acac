// Stand-in for the Unity engine (not rebuilt): a particle system that holds its module settings;
// no particle is emitted, moved or drawn.
namespace UnityEngine
{
    /// <summary>
    /// Its modules are views: setting a module's value writes to the system, as in Unity.
    /// </summary>
    public class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public float constantMin;
            public float constantMax;

            /// <summary>
            /// A constant curve keeps its value as the max, the min staying zero.
            /// </summary>
            public MinMaxCurve(float constant)
            {
                constantMin = 0f;
                constantMax = constant;
            }

            public MinMaxCurve(float min, float max)
            {
                constantMin = min;
                constantMax = max;
            }

            public static implicit operator MinMaxCurve(float constant)
            {
                return new MinMaxCurve(constant);
            }
        }

        public struct MainModule
        {
            internal ParticleSystem _system;

            public MinMaxCurve startSpeed
            {
                get { return _system._startSpeed; }
                set { _system._startSpeed = value; }
            }

            public Color startColor
            {
                get { return _system._startColor; }
                set { _system._startColor = value; }
            }
        }

        public struct ShapeModule
        {
            internal ParticleSystem _system;

            public float arc
            {
                get { return _system._arc; }
                set { _system._arc = value; }
            }

            public Vector3 rotation
            {
                get { return _system._rotation; }
                set { _system._rotation = value; }
            }
        }

        public struct EmissionModule
        {
            internal ParticleSystem _system;

            public MinMaxCurve rateOverTime
            {
                get { return _system._rateOverTime; }
                set { _system._rateOverTime = value; }
            }
        }

        internal MinMaxCurve _startSpeed = new MinMaxCurve(5f);
        internal Color _startColor = Color.white;
        internal float _arc = 360f;
        internal Vector3 _rotation;
        internal MinMaxCurve _rateOverTime = new MinMaxCurve(10f);

        public MainModule main
        {
            get { return new MainModule { _system = this }; }
        }

        public ShapeModule shape
        {
            get { return new ShapeModule { _system = this }; }
        }

        public EmissionModule emission
        {
            get { return new EmissionModule { _system = this }; }
        }

        public void Emit(int count)
        {
        }

        public void Clear()
        {
        }
    }
}
