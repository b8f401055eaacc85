/*
 * Picks prefabs by walking a weighted random graph. Each Node holds a prefab and Leaf links to the
 * IDs of next nodes, each with a weight. Init must run before GetOne: it indexes the saved nodes
 * by ID, settles the start node and builds each node's running weight totals. GetOne then returns
 * the current node's prefab and moves to a randomly chosen next node, going back to the start when
 * there is no next node.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace QualaVik
{
	public class GenTree : MonoBehaviour
	{
		public int NID;
		public Node[] save;

		public const int BLANKNODE = -1;
		public const int MIN = 1;
		public const int MAX = 100;
		public int startNodeID = BLANKNODE;

		public Dictionary<int, Node> nodeDictionary;
		
		[Serializable]
		public class Node
		{
			public int nodeID;
			public GameObject prefab;
			public Leaf[] branch;
			public bool show;
			public Rect drawRect;
			private int[] _accumulate;
			public void Init()
			{
				if(branch == null)
				{return;}
				if(branch.Length == 0)
				{return;}
				// Running totals: weights 2, 3 and 5 give 2, 5 and 10.
				_accumulate = new int[branch.Length];
				_accumulate[0] = branch[0].weight;
				for(int i=1; i<branch.Length; i++)
				{
					_accumulate[i] = _accumulate[i-1] + branch[i].weight;
				}
			}
			
			public int PickOne()
			{
				if(_accumulate == null)
				{
					Init();
				}
				if(branch.Length == 0)
				{
					return BLANKNODE;
				}
				// Draws an int from 0 to the total minus one. With totals 2, 5 and 10, a draw of 4
				// is below 5 and picks branch 1, so each leaf's chance is its weight over the
				// total. A total of 0 draws 0, matches nothing and returns BLANKNODE, and a leaf
				// with weight 0 is never picked.
				int target = UnityEngine.Random.Range(0, _accumulate[_accumulate.Length-1]);
				for(int i=0; i<_accumulate.Length; i++)
				{
					if(target < _accumulate[i])
					{
						return branch[i].nodeID;
					}
				}
				return BLANKNODE;
			}
		}

		private int nextNodeID;
		
		[Serializable]
		public class Leaf
		{
			public int nodeID;
			public int weight;
			public Leaf()
			{
				// Defaults to BLANKNODE with weight 1.
				nodeID = -1;
				weight = 1;
			}
		}
		
		public static readonly Rect defaultRect = new Rect(10f, 10f, 150f, 200f);
		public static readonly Rect hideRect = new Rect(10f, 10f, 80f, 40f);
		public static readonly Rect addRect = new Rect(0f, 0f, 0f, 18f);

		public void Init()
		{
			nodeDictionary = new Dictionary<int, Node>();
			if(save != null)
			{
				for(int i=0; i<save.Length; i++)
				{
					// Duplicate nodeIDs in save make Add throw.
					nodeDictionary.Add(save[i].nodeID, save[i]);
				}
			}
			foreach(KeyValuePair<int, Node> n in nodeDictionary)
			{
				// If startNodeID is not a saved ID, the first key the enumeration yields becomes
				// the start.
				if(!nodeDictionary.ContainsKey(startNodeID))
				{
					startNodeID = n.Key;
				}
				n.Value.Init();
			}
			nextNodeID = startNodeID;
		}
		
		public GameObject GetOne()
		{
			if(nodeDictionary.ContainsKey(nextNodeID))
			{
				GameObject prefab = nodeDictionary[nextNodeID].prefab;
				nextNodeID = nodeDictionary[nextNodeID].PickOne();
				// A node with no pick restarts the walk at startNodeID.
				if(nextNodeID == BLANKNODE)
				{
					Debug.Log("Check");
					nextNodeID = startNodeID;
				}
				return prefab;
			}
			// An ID with no node returns null and leaves nextNodeID unchanged, so every later call
			// returns null too.
			return null;
		}

	}
}
