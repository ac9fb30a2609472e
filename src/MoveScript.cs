/*
 * Moves, rotates and scales this object toward a target transform over duration seconds, with each
 * channel shaped by its own TransitionSettings. Move snapshots the start and end poses and sets
 * the moving flag. Update then advances a clamped percent each frame and fires onTransitionEnd
 * once it reaches 1. With follow set, the end pose is re-read from the target every frame, both
 * during the transition and afterwards, when the object is held at the target. The preset methods
 * only forward to TransitionSettings presets.
 */
using UnityEngine;
using UnityEngine.Events;


public class MoveScript : MonoBehaviour {

    [System.Serializable]
    public struct TransformObject
    {
        [ReadOnly]
        public Vector3 position;
        [ReadOnly]
        public Quaternion rotation;
        [ReadOnly]
        public Vector3 scale;

        /// <summary>
        /// Position and rotation are world values; scale is localScale.
        /// </summary>
        public static TransformObject Extract(Transform t)
        {
            return new TransformObject()
            {
                position = t.position,
                rotation = t.rotation,
                scale = t.localScale
            };
        }

        /// <summary>
        /// Called on the non-readonly field to, so it overwrites the stored pose in place.
        /// </summary>
        public void Update(Transform t)
        {
            position = t.position;
            rotation = t.rotation;
            scale = t.localScale;
        }
    }

    public Transform target;

    [Unit("Seconds")]
    public float duration;

    public bool follow;

    [Header("Transition settings")]


    public TransitionSettings position;
    public TransitionSettings rotation;
    public TransitionSettings scale;


    [Header("Events")]
    public UnityEvent onTransitionStart;
    public UnityEvent onTransitionEnd;

    [Header("General Presets")]

    [Buttons("In", "SetRecommendedIn", "Out", "SetRecommendedOut", "In & Out", "SetRecommendedInOut")]
    public Nothing recommended;
    public void SetRecommendedIn()
    {
        position.SetInStrong();
        rotation.SetInModerate();
        scale.SetInStrong();
    }
    public void SetRecommendedOut()
    {
        position.SetOutStrong();
        rotation.SetOutModerate();
        scale.SetOutStrong();
    }
    public void SetRecommendedInOut()
    {
        position.SetInOutStrong();
        rotation.SetInOutModerate();
        scale.SetInOutStrong();
    }

    [Buttons("In", "SetRecommendedIBouncy", "Out", "SetRecommendedOutBouncy", "In & Out", "SetRecommendedInOutBouncy")]
    public Nothing bouncyRecommended;
    public void SetRecommendedIBouncy()
    {
        position.SetInBouncyStrong();
        rotation.SetInModerate();
        scale.SetInBouncyStrong();
    }
    public void SetRecommendedOutBouncy()
    {
        position.SetOutBouncyStrong();
        rotation.SetOutModerate();
        scale.SetOutBouncyStrong();
    }
    public void SetRecommendedInOutBouncy()
    {
        position.SetInOutBouncyStrong();
        rotation.SetInOutModerate();
        scale.SetInOutBouncyStrong();
    }


    [Buttons("Move to target", "Move")]
    public Nothing moveTo;

    private float time;
    private bool moving;

    private TransformObject from;
    private TransformObject to;

    public void Move()
    {
        if (target == null)
            return;

        // Starting from the current pose means a call mid-transition continues from wherever the
        // object is now.
        from = TransformObject.Extract(transform);
        to = TransformObject.Extract(target);
        time = 0;

        moving = true;
        onTransitionStart.Invoke();
    }
    public void SetAndMoveToTarget(Transform target)
    {
        this.target = target;

        Move();
    }

    private void SetPosition(float percent)
    {
        // A disabled channel leaves that part of the transform as it is.
        if (!position.enabled) return;

        transform.position = position.Evaluate(from.position, to.position, percent);
    }

    private void SetRotation(float percent)
    {
        if (!rotation.enabled) return;

        transform.rotation = rotation.Evaluate(from.rotation, to.rotation, percent);
    }

    private void SetScale(float percent)
    {
        if (!scale.enabled) return;

        transform.localScale = scale.Evaluate(from.scale, to.scale, percent);
    }

    void Update()
    {
        // With no target the transition neither advances nor ends, and time stays paused.
        if (target == null)
            return;
        
        if (moving)
        {
            time += Time.deltaTime;
            // Clamp01 returns exactly 1 once time reaches duration, which makes the equality check
            // below hold; a duration of 0 gives 1 on the first frame.
            var percent = Mathf.Clamp01(time / duration);

            if(follow)
            {
                to.Update(target);
            }

            SetPosition(percent);
            SetRotation(percent);
            SetScale(percent);


            if (percent == 1)
            {
                moving = false;
                onTransitionEnd.Invoke();
            }
        }
        else
        {
            if (follow)
            {
                to.Update(target);

                // After the transition, percent 1 keeps the object locked onto the moving target.
                SetPosition(1);
                SetRotation(1);
                SetScale(1);
            }
        }
    }

}
