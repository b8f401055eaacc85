/*
 * Shows a fraction as a row of count bubble copies spawned in Awake, each offset further along.
 * Setting percent clamps the value to 0–1 and rescales the bubbles. Full bubbles keep their scale,
 * at most one partial bubble shrinks by the remainder, and the rest shrink to zero.
 */
using UnityEngine;

namespace QualaVik
{
	public class BubbleUI : MonoBehaviour
	{
		public GameObject bubble;
		
		public Vector3 offset = Vector3.right;
		
		public int count = 10;
		
		private float _percent = 1f;
		public float percent
		{
			get
			{
				return _percent;
			}
			set
			{
				_percent = Mathf.Clamp(value, 0f, 1f);
				
				Process(_percent);
			}
		}
		
		private GameObject[] bubbleGroup;
		private Vector3 bubbleScale;
		void Awake()
		{
			bubbleGroup = new GameObject[count];
			bubbleScale = Vector3.zero;
			for(int i = 0; i < count; i++)
			{
				GameObject go = Instantiate(bubble,
				                            transform.position + offset * i,
				                            bubble.transform.rotation) as GameObject;
				go.transform.parent = transform;
				bubbleGroup[i] = go;
				
				// The scale of the spawned copy is kept as the full size used by Process.
				bubbleScale = go.transform.localScale;
			}
			
			Process(_percent);
		}
		
		void Process(float percent)
		{
			// For example, percent 0.45 with count 10 gives 4 full bubbles and a ceiling of 5, so
			// the fifth is at half scale.
			int bubbleFullCount = Mathf.FloorToInt(percent * count);
			int bubbleCount = Mathf.CeilToInt(percent * count);
			
			float percentOffset = (percent * count) - bubbleFullCount;
			
			// Guards against percent being set before Awake has built the group.
			if(bubbleGroup == null)
				return;
			
			if(bubbleGroup.Length == 0)
				return;
			
			for(int i = 0; i < count; i++)
			{
				if(i < bubbleFullCount)
				{
					bubbleGroup[i].transform.localScale = bubbleScale;
				}
				else if(i < bubbleCount)
				{
					
					bubbleGroup[i].transform.localScale = bubbleScale * percentOffset;
				}
				else
					bubbleGroup[i].transform.localScale = Vector3.zero;
			}
		}
	}
}
