// Stand-in for UnityEngine.Random: Unity's xorshift128 generator, deterministic after InitState(seed).
using System;

namespace UnityEngine {
    public static class Random {
        static uint _x, _y, _z, _w;

        static Random() {
            InitState(Environment.TickCount);
        }

        public static void InitState(int p_seed) {
            _x = (uint)p_seed;
            _y = _x * 1812433253u + 1;
            _z = _y * 1812433253u + 1;
            _w = _z * 1812433253u + 1;
        }

        static uint Next() {
            uint t = _x ^ (_x << 11);
            _x = _y;
            _y = _z;
            _z = _w;
            return _w = _w ^ (_w >> 19) ^ t ^ (t >> 8);
        }

        // In [0, 1], both ends included.
        public static float value => (Next() & 0x7FFFFF) / 8388607f;

        // Max excluded (returns p_min when the range is empty).
        public static int Range(int p_min, int p_max) {
            if(p_min == p_max) {
                return p_min;
            }
            if(p_max < p_min) {
                return p_min - (int)(Next() % (uint)(p_min - p_max));
            }
            return p_min + (int)(Next() % (uint)(p_max - p_min));
        }

        // Max included.
        public static float Range(float p_min, float p_max) => p_min + (p_max - p_min) * value;
    }
}
