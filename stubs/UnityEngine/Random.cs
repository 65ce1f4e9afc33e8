// Stand-in for UnityEngine.Random: one shared random source with Unity's Range rules (int max exclusive, float max inclusive).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_rng = new System.Random();

        // Integers: min inclusive, max exclusive; min == max gives min; min > max gives a value in (max, min].
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            return min < max ? min + s_rng.Next(max - min) : min - s_rng.Next(min - max);
        }
        // Floats: both ends inclusive.
        public static float Range(float min, float max) { return min + (max - min) * value; }
        public static float value { get { return (float)(s_rng.Next(0x1000001) / (double)0x1000000); } }
    }
}
