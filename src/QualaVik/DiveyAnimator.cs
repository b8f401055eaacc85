/*
 * Drives the character's Animator from an enum of clips. Each clip maps to a bool parameter name
 * and to the hash of a full state path, with the hashes chosen by
 * GameDataManager.instance.playerSelection. Play sets a clip's bool and, in most cases, jumps
 * straight to its state; Stop clears the bool. Awake must run before either, since it fills both
 * maps and the Animator reference.
 */
using UnityEngine;
using System.Collections.Generic;

namespace QualaVik
{
    public class DiveyAnimator : MonoBehaviour
    {
        public enum AnimatorClip { IDLE, FASTMOVE, FLOAT, SHOCK, DEATH, EXPLODE, HURT, DIZZY, IDLESUIT, DEATHSUIT, HURTSUIT, FASTMOVESUIT }

        /// <summary>
        /// IDLE has no entry, and the dictionary indexer throws KeyNotFoundException for a missing
        /// key, so IDLE must never reach Stop(AnimatorClip).
        /// </summary>
        private Dictionary<AnimatorClip, string> animatorCondition;
        /// <summary>
        /// Filled only when playerSelection is 0 or 1; any other value leaves it empty.
        /// </summary>
        private Dictionary<AnimatorClip, int> animatorState;
        private AnimatorClip _activeClip;
        private Animator anim;

        public AnimatorClip activeClip{ get{return _activeClip;} }

        void Awake() {

            anim = GetComponent<Animator>();

            animatorCondition = new Dictionary<AnimatorClip, string>();
            animatorState = new Dictionary<AnimatorClip, int>();

            animatorCondition.Add(AnimatorClip.FLOAT, "Float");
            animatorCondition.Add(AnimatorClip.FASTMOVE, "FastMove");
            animatorCondition.Add(AnimatorClip.SHOCK, "Shock");
            animatorCondition.Add(AnimatorClip.DEATH, "Death");
            animatorCondition.Add(AnimatorClip.EXPLODE, "Explode");
            animatorCondition.Add(AnimatorClip.HURT, "Hurt");
            animatorCondition.Add(AnimatorClip.DIZZY, "Dizzy");
            animatorCondition.Add(AnimatorClip.IDLESUIT, "IdleSuit");
            animatorCondition.Add(AnimatorClip.DEATHSUIT, "DeathSuit");
            animatorCondition.Add(AnimatorClip.HURTSUIT, "HurtSuit");
            animatorCondition.Add(AnimatorClip.FASTMOVESUIT, "FastMoveSuit");

            // Both characters use the same clip set under different state name prefixes.
            switch (GameDataManager.instance.playerSelection)
            {
                case 0:
                    animatorState.Add(AnimatorClip.IDLE, Animator.StringToHash("Base Layer.ANIM_qualaVikIdle"));
                    animatorState.Add(AnimatorClip.FLOAT, Animator.StringToHash("Base Layer.ANIM_qualaVikFloat"));
                    animatorState.Add(AnimatorClip.FASTMOVE, Animator.StringToHash("Base Layer.ANIM_qualaVikFastMove"));
                    animatorState.Add(AnimatorClip.SHOCK, Animator.StringToHash("Base Layer.ANIM_qualaVikShock"));
                    animatorState.Add(AnimatorClip.DEATH, Animator.StringToHash("Base Layer.ANIM_qualaVikDeath"));
                    animatorState.Add(AnimatorClip.EXPLODE, Animator.StringToHash("Base Layer.ANIM_qualaVikExplosion"));
                    animatorState.Add(AnimatorClip.HURT, Animator.StringToHash("Base Layer.ANIM_qualaVikHurt"));
                    animatorState.Add(AnimatorClip.DIZZY, Animator.StringToHash("Base Layer.ANIM_qualaVikDizzy"));
                    animatorState.Add(AnimatorClip.IDLESUIT, Animator.StringToHash("Base Layer.ANIM_qualaVikIdleSwimsuit"));
                    animatorState.Add(AnimatorClip.DEATHSUIT, Animator.StringToHash("Base Layer.ANIM_qualaVikDeathSwimsuit"));
                    animatorState.Add(AnimatorClip.HURTSUIT, Animator.StringToHash("Base Layer.ANIM_qualaVikHurtSwimsuit"));
                    animatorState.Add(AnimatorClip.FASTMOVESUIT, Animator.StringToHash("Base Layer.ANIM_qualaVikFastMoveSwimsuit"));
                    break;
                case 1:
                    animatorState.Add(AnimatorClip.IDLE, Animator.StringToHash("Base Layer.ANIM_diveyJayneIdle"));
                    animatorState.Add(AnimatorClip.FLOAT, Animator.StringToHash("Base Layer.ANIM_diveyJayneFloat"));
                    animatorState.Add(AnimatorClip.FASTMOVE, Animator.StringToHash("Base Layer.ANIM_diveyJayneFastMove"));
                    animatorState.Add(AnimatorClip.SHOCK, Animator.StringToHash("Base Layer.ANIM_diveyJayneShock"));
                    animatorState.Add(AnimatorClip.DEATH, Animator.StringToHash("Base Layer.ANIM_diveyJayneDeath"));
                    animatorState.Add(AnimatorClip.EXPLODE, Animator.StringToHash("Base Layer.ANIM_diveyJayneExplosion"));
                    animatorState.Add(AnimatorClip.HURT, Animator.StringToHash("Base Layer.ANIM_diveyJayneHurt"));
                    animatorState.Add(AnimatorClip.DIZZY, Animator.StringToHash("Base Layer.ANIM_diveyJayneDizzy"));
                    animatorState.Add(AnimatorClip.IDLESUIT, Animator.StringToHash("Base Layer.ANIM_diveyJayneIdleSwimsuit"));
                    animatorState.Add(AnimatorClip.DEATHSUIT, Animator.StringToHash("Base Layer.ANIM_diveyJayneDeathSwimsuit"));
                    animatorState.Add(AnimatorClip.HURTSUIT, Animator.StringToHash("Base Layer.ANIM_diveyJayneHurtSwimsuit"));
                    animatorState.Add(AnimatorClip.FASTMOVESUIT, Animator.StringToHash("Base Layer.ANIM_diveyJayneFastMoveSwimsuit"));
                    break;
            }

            // While IDLE is active, Stop() does nothing.
            _activeClip = AnimatorClip.IDLE;
        }
		
        void Update()
        {
            // testing
            if (Input.GetKeyDown(KeyCode.X))
            {
                // X toggles DIZZY, deciding by activeClip.
                if (activeClip == AnimatorClip.DIZZY)
                {
                    Stop(AnimatorClip.DIZZY);
                }
                else
                {
                    Play(AnimatorClip.DIZZY);
                }
            }
        }

        public void Play(AnimatorClip ac) {

            // Requests for IDLE are ignored entirely.
            if (ac != AnimatorClip.IDLE)
            {
                // Skips the direct jump when the current clip is FLOAT or the request is FASTMOVE.
                // In those cases only the bool is set, and the controller's transitions decide
                // when the state changes.
                if (_activeClip != AnimatorClip.FLOAT && ac != AnimatorClip.FASTMOVE)
                {
                    anim.Play(animatorState[ac]);
                }

                // Play does not clear the previous clip's bool, so several bools can be true at
                // once until matching Stop calls.
                anim.SetBool(animatorCondition[ac], true);
                _activeClip = ac;
            }
        }

        public void Stop(AnimatorClip ac) {
            
            // Clears the bool only; activeClip keeps its value and no state jump happens.
            anim.SetBool(animatorCondition[ac], false);
        }

        public void Stop()
        {
            // Clears the bool of the last played clip; IDLE is skipped because it has no parameter
            // name.
            if (_activeClip != AnimatorClip.IDLE)
            {
                Stop(_activeClip);
            }
        }
    }
}
