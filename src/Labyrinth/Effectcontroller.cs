/*
 * A singleton reached through a lazily created static instance; its constructor, Initialize and
 * Update have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;
using CaltaDex;

namespace Labyrinth {
	public class Effectcontroller : UIBaseObjectController
	{
		static Effectcontroller instance = null;

		public Effectcontroller()
		{

		}

		public static Effectcontroller Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new Effectcontroller();
				}
				return instance;
			}
		}

		public void Initialize()
		{

		}

		void Update()
		{

		}
	}
}
