/*
 * Moves this object in a loop around its starting position. Each axis is offset by its own curve,
 * sampled at normalized time over a wiggleLength-second cycle and scaled by wiggleFactor, and z is
 * forced to 0.
 */
using UnityEngine;
using QualaVik;
namespace QualaVik
{
    public class Wiggle : MonoBehaviour
    {
        public Vector2 wiggleFactor;
        public AnimationCurve wiggleX;
        public AnimationCurve wiggleY;
        public float wiggleLength;

        public float offsetA;
        public float offsetB;

        private Vector3 nextPos;
        private Vector3 startPosition;
        private float _time = 0f;

        void Start()
        {
            startPosition = transform.position;

            // A random start phase, between offsetA and offsetB of a cycle, keeps several wigglers
            // out of step.
            _time = Random.Range(offsetA, offsetB) * wiggleLength;
        }

        void Update()
        {
            nextPos = startPosition;
            // Increment the time
            _time += UnityEngine.Time.deltaTime;
            if (_time >= wiggleLength)
                _time -= wiggleLength;

            nextPos.x += wiggleFactor.x * wiggleX.Evaluate(_time / wiggleLength);
            nextPos.y += wiggleFactor.y * wiggleY.Evaluate(_time / wiggleLength);
            nextPos.z = 0f;
            transform.position = nextPos;
        }
    }
}
