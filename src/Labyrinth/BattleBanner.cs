using UnityEngine;
using CaltaDex;

namespace Labyrinth
{
	public class BattleBanner : UIBaseObjectController
	{

		//戦闘シーン背景
		[SerializeField]
		private CaltaDex.UI.ImageController bannerImage;

		/// <summary>
		/// Same folder used for the DB lookup and for SetupComponent.
		/// </summary>
		private const string battledirectoryName = "battle/";

		public BattleBanner()
		{

		}

		// Use this for initialization
		public void Initialize()
		{

			// Settings must be loaded from the data tables before SetupComponent prepares the
			// image.
			DBUtility_Labyrinth.Instance.UISetupFromDB(bannerImage, battledirectoryName, bannerImage.name, string.Empty);

			bannerImage.SetupComponent(battledirectoryName);

		}

		// Update is called once per frame
		void Update()
		{

		}
	}

}
