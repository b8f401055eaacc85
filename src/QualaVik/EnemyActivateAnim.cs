using UnityEngine;
using System.Collections;

namespace QualaVik
{
    /// <summary>
    /// Switches an Animator's isActive flag on and off, optionally after a delay. It also lets
    /// callers relay a message to this object's components or destroy the object.
    /// </summary>
    [RequireComponent(typeof(Animator))]
    public class EnemyActivateAnim : MonoBehaviour
    {
        public void Play()
        {
            GetComponent<Animator>().SetBool("isActive", true);
        }

        public void DeActivate()
        {
            GetComponent<Animator>().SetBool("isActive", false);
        }

        public void OnActiveAnimationEnd(string sendMessage)
        {
            // Calls the named method on this object's components, with no error if nothing
            // receives it.
            SendMessage(sendMessage, SendMessageOptions.DontRequireReceiver);
        }

        public void Kill()
        {
            Destroy(this.gameObject);
        }

        public void Play(float time)
        {
            // The flag turns on after the given seconds, so this object must stay active for the
            // coroutine to finish.
            StartCoroutine(PlayAfter(time));
        }

        IEnumerator PlayAfter(float time)
        {
            yield return new WaitForSeconds(time);
            Play();
            yield break;
        }


    }
}
