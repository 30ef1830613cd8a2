// Stand-in for DOTween (DG.Tweening): the DO* shortcuts on transforms and UI graphics, and shakes.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Like every shortcut here, it reads the start value when the tween is made, while DOTween
        /// reads it when the tween starts, on its first update.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.position;
            return new Tweener(target, duration, p => target.position = Lerp(start, endValue, p));
        }

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration)
        {
            float start = target.localPosition.z;
            return new Tweener(target, duration, p =>
            {
                Vector3 v = target.localPosition;
                v.z = Lerp(start, endValue, p);
                target.localPosition = v;
            });
        }

        public static Tweener DOShakePosition(this Transform target, float duration, float strength)
        {
            return target.DOShakePosition(duration, new Vector3(strength, strength, strength));
        }

        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength)
        {
            Vector3 start = target.localPosition;
            Shake shake = new Shake(strength, 10, 90f, true);
            return new Tweener(target, duration, p => target.localPosition = start + shake.Offset(p)).SetEase(Ease.Linear);
        }

        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            Vector3 start = target.localScale;
            Shake shake = new Shake(new Vector3(strength, strength, strength), vibrato, randomness, fadeOut);
            return new Tweener(target, duration, p => target.localScale = start + shake.Offset(p)).SetEase(Ease.Linear);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            Color s = target.color;
            return new Tweener(target, duration, p => target.color = new Color(
                Lerp(s.r, endValue.r, p), Lerp(s.g, endValue.g, p), Lerp(s.b, endValue.b, p), Lerp(s.a, endValue.a, p)));
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            float start = target.color.a;
            return new Tweener(target, duration, p =>
            {
                Color c = target.color;
                c.a = Lerp(start, endValue, p);
                target.color = c;
            });
        }

        static float Lerp(float a, float b, float p) { return a + (b - a) * p; }

        static Vector3 Lerp(Vector3 a, Vector3 b, float p)
        {
            return new Vector3(Lerp(a.x, b.x, p), Lerp(a.y, b.y, p), Lerp(a.z, b.z, p));
        }

        /// <summary>
        /// Offsets from the start: vibrato swings, each roughly opposite the last (turned by up to
        /// randomness degrees' worth), up to the strength on each axis, shrinking when fadeOut,
        /// then back to zero.
        /// </summary>
        sealed class Shake
        {
            readonly Vector3[] points; // zero, the swings, zero

            internal Shake(Vector3 strength, int vibrato, float randomness, bool fadeOut)
            {
                int n = vibrato < 1 ? 1 : vibrato;
                points = new Vector3[n + 2];
                points[0] = Vector3.zero;
                points[n + 1] = Vector3.zero;
                Vector3 dir = Normalize(RandomVector());
                for (int i = 1; i <= n; i++)
                {
                    float amplitude = fadeOut ? 1f - (i - 1f) / n : 1f;
                    points[i] = new Vector3(dir.x * strength.x, dir.y * strength.y, dir.z * strength.z) * amplitude;
                    dir = Normalize(dir * -1f + RandomVector() * (randomness / 180f));
                }
            }

            internal Vector3 Offset(float p)
            {
                if (p <= 0f) return points[0];
                if (p >= 1f) return points[points.Length - 1];
                float s = p * (points.Length - 1);
                int i = (int)s;
                return Lerp(points[i], points[i + 1], s - i);
            }

            static Vector3 RandomVector()
            {
                return new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
            }

            static Vector3 Normalize(Vector3 v)
            {
                float m = (float)System.Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
                return m < 0.0001f ? new Vector3(0f, 1f, 0f) : new Vector3(v.x / m, v.y / m, v.z / m);
            }
        }
    }
}
