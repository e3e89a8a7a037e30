/*
 * Shows the logo for a set time. Init arms a countdown and starts a coroutine that raises
 * OnPlayLogoSe 0.1 s later. Update subtracts frame time and raises OnComplete once when the timer
 * reaches zero.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace Casual.DalbezoLogo
{
    public class ViewDalbezoLogo : MonoBehaviour
    {
        private const float PlayLogoSeDelay = 0.1f;

        // Public
        public bool automaticInit = true;
        [Range(2.0f, 5.0f)]
        public float viewingTime = 2.8f;

        public UnityEvent OnComplete;
        public UnityEvent OnPlayLogoSe;

        // Inner-Variables
        private float timer;
        private bool isComplete;

        // Function
        private void Start()
        {
            if (automaticInit)
            {
                Init();
            }
        }

        /// <summary>
        /// Calling Init again restarts the countdown and schedules another sound event.
        /// </summary>
        public void Init()
        {
            this.isComplete = false;
            this.timer = this.viewingTime;
            // ロゴ表示に時間がかかるので少し遅延して鳴らす
            StartCoroutine(PlayLogoSeHandler());
        }

        /// <summary>
        /// Before Init runs, timer is 0 and isComplete is false, so OnComplete fires on the first
        /// Update unless Init is called first.
        /// </summary>
        private void Update()
        {
            if (isComplete == false)
            {
                timer -= Time.deltaTime;
                if (timer <= 0.0f)
                {
                    OnComplete.Invoke();
                    isComplete = true;
                }
            }
        }

        private IEnumerator PlayLogoSeHandler()
        {
            yield return new WaitForSeconds(PlayLogoSeDelay);
            OnPlayLogoSe.Invoke();
        }
    }
}
