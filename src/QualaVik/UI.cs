/*
 * Holds the in-game HUD. Setter-only properties write depth, time, life, shell counts and air
 * level into text meshes and marker positions, and bool setters toggle the sticky crab, pause menu
 * and end-game menu. Awake stores this component in a static, so UI.instance is null until a UI
 * has woken. Banking shells is queued: UnloadShell adds to count, and Update sends one MoveToward
 * shell from startPosition to the bank collider every transferDelay seconds.
 */
using UnityEngine;

namespace QualaVik
{
	public class UI : MonoBehaviour
	{
		public BubbleUI bubbleUI;

		[Header("Text Element")]
		public TextMesh shellText;
		public TextMesh shellInBankText;
		public TextMesh depthText;
		public TextMesh timeText;
		public TextMesh lifeText;

         
        [Header("Shell Transfer")]
		public Transform startPosition;
		public MoveToward bankShell;
		public float transferSpeed;
		public float transferDelay;
		public BankCollider bankCollider;

		private int count = 0;
		private float _time;

        [Header("Sticky Crab")]
		public Transform stickyCrab;
		public Transform point0;
		public Transform point1;

		private bool _showStickyCrab = false;

        [Header("Floating Bar")]
        public Transform floatingBar;
        public Transform p0;
        public Transform p1;

        [Header("InGame Menu")]
        public Transform pauseMenu;
        public Transform endGameMenu;
        public TextMesh txt_shellInBank;
        public TextMesh txt_continue;

		void Awake()
		{
			_instance = this;

			shellInBankCount = GameDataManager.instance.ShellInBank;
			ShowStickyCrab = false;
			ShowPauseMenu = false;
			ShowEndGameMenu = false;
			count = 0;
			_time = 0f;

		}

        static UI _instance;
        public static UI instance
        {
            get
            {
                return _instance;
            }
        }

		public bool ShowStickyCrab
		{
			set
			{
				_showStickyCrab = value;
				stickyCrab.gameObject.SetActive(_showStickyCrab);
			}
		}

        public bool ShowPauseMenu
        {
            set
            {
                pauseMenu.gameObject.SetActive(value);
            }
        }

        public bool ShowEndGameMenu
        {
            set
            {
                endGameMenu.gameObject.SetActive(value);
                txt_shellInBank.text = "Bank :" + GameDataManager.instance.ShellInBank.ToString();
                txt_continue.text = "Continue? (" + GameDataManager.instance.ContinueFee.ToString() + " shells)";
            }
        }

		public float Depth
		{
			set
			{
				depthText.text = value.ToString("F0") + " M";
			}
		}

        public float Time
		{
			set
			{
                // For 125 seconds, minute is 2 and sec is 5, shown as "2:05 Sec". The "00.#"
                // format keeps one decimal only when it is nonzero, so 65.34 seconds shows "1:05.3
                // Sec".
                int minute = Mathf.FloorToInt(value / 60f);
                float sec = value - (minute * 60f);
                timeText.text = minute + ":" + sec.ToString("00.#") + " Sec";
			}
		}

		public int Life
		{
			set
			{
				lifeText.text = value.ToString();
			}
		}

		
        public float AirPercentage
		{
            set
            {

                bubbleUI.percent = value;
				// Vector3.Lerp clamps value to 0..1, so 0 puts the crab at point0, 1 puts it at
				// point1 and 0.5 halfway between.
				stickyCrab.position = Vector3.Lerp(point0.position, point1.position, value);
			}
		}

		public int shellCount
		{
			set
			{
				shellText.text = value.ToString();
			}
		}

		public int shellInBankCount
		{
			set
			{
				shellInBankText.text = value.ToString();
			}
		}

		public void ShowBank()
		{
			animation.Play("ANIM_Bank_Show");
		}

		/// <summary>
		/// Adds count shells to those Update sends one at a time, transferDelay seconds apart.
		/// </summary>
		public void UnloadShell(int count)
		{
			animation.Play("ANIM_Bank_Show");
			this.count += count;
		}

		void Update()
		{

			if(count == 0) return;
			// _time counts down to the next spawn and is left untouched while count is 0. A new
			// batch therefore starts as soon as any leftover delay has run out, and each later
			// shell follows transferDelay seconds after the one before.
			if((_time -= UnityEngine.Time.deltaTime) < 0f)
			{
				count--;
				_time = transferDelay;
				MoveToward ms = Instantiate(bankShell, startPosition.position, Quaternion.identity) as MoveToward;
				ms.speed = transferSpeed;
				ms.target = bankCollider.transform;
			}
		}

		public void SetFloatingPoint(float percent)
		{
			// Lerp clamps percent to 0..1, so the bar stays between p0 and p1.
			floatingBar.position = Vector3.Lerp(p0.position, p1.position, percent);
		}

	}
}
