/*
 * Builds and drives one picture layer on a UI canvas: a background, an event CG, or a standing
 * character made of body and face parts, each drawn by an ImageController cloned from a prefab
 * under a body or face container. SetupObject must run first, because it sizes the object to the
 * canvas reference resolution, finds the two containers and loads the prefab. SetupCg routes a
 * name through the root-path tables to the background, event or character path. Each path either
 * creates new images or swaps existing ones, and a blend effect fades them through DOTween. New
 * images are recorded in the CG or face image list according to faceImageFlag, and SetColor and
 * SetFilter work on those lists, while the position, scale, rotation, fade and shake setters act
 * on the whole layer and keep positions in the shared GraphicData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using CaltaDex.System;
using TMPro;
using DG.Tweening;
using CaltaDex;
namespace CaltaDex.UI
{
	public class GraphicObjectController : UIBaseObjectController
	{
		/// <summary>
		/// Serialized, so a GraphicData can come from the scene; SetupObject creates a fresh one
		/// only while this is still null, and OnDestroy clears it.
		/// </summary>
		[SerializeField]
		private GraphicData data;

		/// <summary>
		/// A Resources path, so the prefab must sit under a Resources folder; SetupObject loads it
		/// once and CreateImageControler clones it for every image of the layer.
		/// </summary>
		private string imagePrefabPath = "Prefabs/UI/ImageController";
		/// <summary>
		/// The slashes matter because this is appended straight to Application.streamingAssetsPath,
		/// so event CGs resolve to streamingAssetsPath + "/gis/ev/" + file name and CG parts to
		/// streamingAssetsPath + "/gis/cgparts/" + file name.
		/// </summary>
		private string directoryBasePath = "/gis/";

		/// <summary>
		/// Aliases of the body and face containers, set in SetupObject, so that SetPosCg and
		/// SetPosFace can move each container apart from the layer root.
		/// </summary>
		private GameObject cgObject;
		private GameObject faceObject;
		private GameObject imagePrefab;
		private Sequence fadeSequence;
		/// <summary>
		/// Every FadeIn and FadeOut overload writes its tween here, so when several images fade at
		/// once only the one started last is exposed through FadeTween.
		/// </summary>
		private Tween fadeTween;

		/// <summary>
		/// Chooses the list CreateImageControler records into: false means the CG list and true
		/// means the face list. SetupCharFace and ChangeCharaFace set it, and no method here resets
		/// it, so once a face has been built every later image on this object goes to the face
		/// list.
		/// </summary>
		private bool faceImageFlag;
		/// <summary>
		/// True while a face change started by FadeOldFace is pending; while it is set, creating
		/// the new face raises faceCreateChangeStartFlag, and OldFaceCoroutine clears it once the
		/// old faces have been told to fade.
		/// </summary>
		private bool faceChangeFlag;
		/// <summary>
		/// Raised by the eased BlendImageController overload or at the end of ChangeCharaFace, and
		/// waited on by OldFaceCoroutine. It lets the old face start fading only once the new one
		/// has been created.
		/// </summary>
		private bool faceCreateChangeStartFlag;

		public GraphicObjectController()
		{}


		/// <summary>
		/// Returns the GraphicData instance itself, so callers read and change the same object this
		/// controller uses.
		/// </summary>
		public GraphicData Data
		{
			get { return data;}
		}
		public Tween FadeTween
		{
			get { return fadeTween;}
		}

		/// <summary>
		/// Drops every reference this component holds, then clears the DoTweenOperator singleton's
		/// instance.
		/// </summary>
		protected override void OnDestroy()
		{
			data = null;
			faceObject = null;
			cgObject = null;
			imagePrefab = null;
			fadeSequence = null;
			fadeTween = null;
			DoTweenOperator.Instance.ClearInstance();
		}
		protected override void Start()
		{
			fadeSequence = DOTween.Sequence();
		}

		/// <summary>
		/// Must run before any setup or change method, since they rely on the containers, image
		/// lists and prefab it prepares. The root's first child becomes the graphic base, and that
		/// child's first and second children become the body and face containers; with fewer than
		/// two children the index into result throws.
		/// </summary>
		public void SetupObject()
		{
			if(data == null)
			{
				data = new GraphicData();
			}
			// Both components are read from this same object; if one is missing the field is null,
			// and the fade and transition methods that use it will fail.
			data.CanvasGroup = this.gameObject.GetComponent<CanvasGroup>();
			data.UITransition = this.gameObject.GetComponent<UITransition>();
			gameObject.transform.localScale = new Vector3(1f,1f,1f);

			// The root and the graphic base are both sized to the canvas scaler's reference
			// resolution, so images are laid out in reference pixels whatever the screen size.
			Vector2 scaler = GameManager.Instance.CanvasManager.GetCanvasScaler().referenceResolution;
	 		GetComponent<RectTransform>().sizeDelta = new Vector2(scaler.x, scaler.y);

  			// Only the first child is resized and taken as the graphic base, because the loop ends
  			// after one pass.
  			foreach (RectTransform child in gameObject.transform)
			{
				child.GetComponent<RectTransform>().sizeDelta = new Vector2(scaler.x, scaler.y);
				data.GraphicBaseObject = child.gameObject;
				break;
			}

			// Children are collected in hierarchy order, so sibling order decides which child is
			// the body container and which is the face container.
			List<RectTransform> result = new List<RectTransform>();
			foreach (RectTransform child in data.GraphicBaseObject.transform)
			{
				result.Add(child);
			}
			if(result != null)
			{
				data.BodyBaseObject = result[0].gameObject;
				data.FaceBaseObject = result[1].gameObject;
				cgObject = data.BodyBaseObject;
				faceObject = data.FaceBaseObject;
			}
			// New lists on every call, so running SetupObject again forgets the images recorded
			// before, though those images stay in the hierarchy.
			data.CgImage = new List<Image>();
			data.FaceImage = new List<Image>();
			imagePrefab = Resources.Load<GameObject>(imagePrefabPath);

		}
		/// <summary>
		/// Looks the name up in a fixed order: background table, then event CG table, then a
		/// character stand, and the first match returns. An empty name does nothing. For a stand,
		/// SetupCharBody returns the body's face value as text, and SetupCharFace uses that value
		/// to build the face keys.
		/// </summary>
		public void SetupCg(string cgName,string faceName,string charName)
		{
			if(cgName == string.Empty)
			{
				return ;
			}
			if(GameManager.Instance.RootPathManager.BgSet.ContainsKey(cgName))
			{
				RootPathManager.BackGroundSet bgData = GameManager.Instance.RootPathManager.BgSet[cgName];
				SetupBg(bgData,cgName);
				return ;
			}
			if(GameManager.Instance.RootPathManager.CgSetTable.ContainsKey(cgName))
			{
				RootPathManager.CgSet cgData = GameManager.Instance.RootPathManager.CgSetTable[cgName];
				SetupCgEvent(cgData);
				return ;
			}

			// Returns null when there is no body container, and SetupCharFace then receives a null
			// face value.
			string bodyFileName = SetupCharBody(cgName,charName);

			SetupCharFace(cgName,charName,bodyFileName,faceName);
		}
		/// <summary>
		/// cgName must be a key of BgRootPath as well as BgSet, because the dictionary indexer
		/// throws on a missing key; the null check below only catches a stored null entry.
		/// </summary>
		public void SetupBg(RootPathManager.BackGroundSet bgData,string cgName)
		{
			if(data.BodyBaseObject == null)
			{
				return ;
			}
			RootPathManager.SetBgRootPath bgRootPath = GameManager.Instance.RootPathManager.BgRootPath[cgName];
			if(bgRootPath == null)
			{
				Debug.LogError("DataNull!");
				return;
			}
			LoadSprites sprite = new LoadSprites();
			string loadBasePath = "/" + bgRootPath.bgRootPath;
			sprite.BackGround(loadBasePath, bgRootPath.bgName);
			// The images already under the body container decide the path: with none, a new image
			// is created; otherwise the first one found is reused.
			ImageController[] backGround = data.BodyBaseObject.gameObject.GetComponentsInChildren<ImageController>();
			DoTweenOperator.EffectType effectType = DoTweenOperator.EffectType.NORMAL;
			// NORMAL is the default handed to ConvertEffectType, which maps data.EffectType to an
			// effect type.
			effectType = DoTweenOperator.Instance.ConvertEffectType(data.EffectType,effectType);
			// The root path and file name are joined with no separator, e.g. root "bg/" and file
			// "a.png" give streamingAssetsPath + "/bg/a.png".
			string loadFilePath = Application.streamingAssetsPath + "/" + bgRootPath.bgRootPath + bgData.bgFileName;

			// With no image yet, NORMAL and WIPE both create the image at full alpha right away,
			// while BLEND creates it at alpha 0 and fades it in over EffectTime; the returned
			// controller is kept only in a local.
			if(backGround.Length < 1)
			{
				ImageController imageCtrObj = null;
				switch(effectType)
				{
					case DoTweenOperator.EffectType.NORMAL:
					{
						CreateImageControler(loadFilePath,data.BodyBaseObject.transform,(result)=> imageCtrObj = result,false);
						break;
					}
					case DoTweenOperator.EffectType.BLEND:
					{
						BlendImageController(loadFilePath,data.EffectTime,data.BodyBaseObject.transform,(result)=> imageCtrObj = result);
						break;
					}
					case DoTweenOperator.EffectType.WIPE:
					{
						CreateImageControler(loadFilePath,data.BodyBaseObject.transform,(result)=> imageCtrObj = result,false);
						break;
					}
				}
			}
			else
			{
				// With an image already present, NORMAL loads the new file into it in place and
				// BLEND cross-fades through SubChangeImageController; any other effect type leaves
				// the image as it is.
				switch(effectType)
				{
					case DoTweenOperator.EffectType.NORMAL:
					{
						backGround[0].SetupComponent(bgData.bgFileName);
						break;
					}
					case DoTweenOperator.EffectType.BLEND:
					{
						SubChangeImageController(bgData.bgFileName,data.EffectTime,backGround[0]);
						break;
					}
				}
			}
			// Stores the background's name here, whereas SetupCgEvent stores the file name.
			data.CgName = bgData.bgName;
		}

		/// <summary>
		/// Follows the same create-or-swap flow as SetupBg, but the path is built from the fixed
		/// event folder instead of a root-path table entry.
		/// </summary>
		public void SetupCgEvent(RootPathManager.CgSet cgData)
		{
			if(data.BodyBaseObject == null)
			{
				return ;
			}
			LoadSprites sprite = new LoadSprites();
			string loadBasePath = directoryBasePath + "ev/";
			sprite.BackGround(loadBasePath,cgData.cgFileName);
			ImageController[] backGround = data.BodyBaseObject.gameObject.GetComponentsInChildren<ImageController>();
			DoTweenOperator.EffectType effectType = DoTweenOperator.EffectType.NORMAL;
			effectType = DoTweenOperator.Instance.ConvertEffectType(data.EffectType,effectType);
			string loadFilePath = Application.streamingAssetsPath + loadBasePath + cgData.cgFileName;
	
			if(backGround.Length < 1)
			{
				ImageController imageCtrObj = null;
				switch(effectType)
				{
					case DoTweenOperator.EffectType.NORMAL:
					{
						CreateImageControler(loadFilePath,data.BodyBaseObject.transform,(result)=> imageCtrObj = result,false);
						break;
					}
					case DoTweenOperator.EffectType.BLEND:
					{
						BlendImageController(loadFilePath,data.EffectTime,data.BodyBaseObject.transform,(result)=> imageCtrObj = result);
						break;
					}
					case DoTweenOperator.EffectType.WIPE:
					{
						CreateImageControler(loadFilePath,data.BodyBaseObject.transform,(result)=> imageCtrObj = result,false);
						break;
					}
				}
			}
			else
			{
				switch(effectType)
				{
					case DoTweenOperator.EffectType.NORMAL:
					{
						backGround[0].SetupComponent(cgData.cgFileName);
						break;
					}
					case DoTweenOperator.EffectType.BLEND:
					{
						SubChangeImageController(cgData.cgFileName,data.EffectTime,backGround[0]);
						break;
					}
				}
			}
			data.CgName = cgData.cgFileName;
		}
		
		/// <summary>
		/// Adds a new image under the body container every time, at full alpha, named after the
		/// file and placed at pos in that container's local space. It relies on
		/// CreateImageControler running the callback before it returns, so imageCtrObj is already
		/// set when it is used.
		/// </summary>
		public void SetupCgParts(string fileName,Vector3 pos)
		{
			ImageController imageCtrObj = null;
			string basePath = directoryBasePath + "cgparts/";
			string filePath = Application.streamingAssetsPath + basePath + fileName;
			CreateImageControler(filePath,data.BodyBaseObject.transform,(result)=> imageCtrObj = result,false);
			imageCtrObj.name = fileName;
			imageCtrObj.ImageComponent.transform.localPosition = pos;
		}
		/// <summary>
		/// Tries body keys charName + cgName + 1 through 15, e.g. charName "A" and cgName "s" try
		/// "As1" to "As15", and gaps are skipped. Each part found becomes one image under the body
		/// container, and images already there are reused in order. Returns the face value of the
		/// last part found as text, or the value of the empty placeholder set when nothing matched.
		/// </summary>
		public string SetupCharBody(string cgName,string charName)
		{
			if(data.BodyBaseObject == null)
			{
				return null;
			}
			int num = 1;
			Dictionary<string,RootPathManager.BodySet> setRootPath = GameManager.Instance.RootPathManager.BodySetRootPath;
			RootPathManager.BodySet setData = new RootPathManager.BodySet(string.Empty,string.Empty,string.Empty,0,0);
			List<RootPathManager.BodySet> setList = new List<RootPathManager.BodySet>();
			Dictionary<string,RootPathManager.SetStandRootPath> standRootPath = GameManager.Instance.RootPathManager.StandRootPath;
			RootPathManager.SetStandRootPath standData = new RootPathManager.SetStandRootPath(string.Empty,string.Empty,string.Empty);
			
			// Fifteen is the highest part number tried for a stand; entries numbered above it are
			// never read.
			for(int i = 0; i < 15; i++)
			{
				string setKey = charName+cgName+num.ToString();
				num++;
				if(!setRootPath.ContainsKey(setKey))
				{
					continue;
				}
				setData = setRootPath[setKey];
				// Every part's stand key must exist in StandRootPath, because a missing key makes
				// the indexer throw.
				string standKey = setData.bodyCharaName+setData.bodyName;
				standData = standRootPath[standKey];
				setList.Add(setData);
			}
			LoadSprites sprite = new LoadSprites();
			ImageController[] body = data.BodyBaseObject.GetComponentsInChildren<ImageController>();
			int renderNum = 0;

			for(int i = 0; i < setList.Count; i++)
			{
				// The folder comes from the key charName + cgName and is the same for every part,
				// so all parts of one stand load from one folder.
				string charaRootPath = Application.streamingAssetsPath + "/" + GameManager.Instance.RootPathManager.StandRootPath[charName+cgName].charaRootPath;
				string bodyFileName = setList[i].bodyFileName;
				string charaDirectoryPath = charaRootPath + "/" + bodyFileName;
				sprite.StandCharaBody(charaRootPath,bodyFileName);
				// renderNum counts the parts handled so far. While it is within the number of
				// existing images, image i is reused, and past that new images are created. E.g.
				// with 2 existing images and 3 parts, parts 1 and 2 reuse images and part 3
				// creates one.
				renderNum = i + 1;

				DoTweenOperator.EffectType effectType = DoTweenOperator.EffectType.NORMAL;
				effectType = DoTweenOperator.Instance.ConvertEffectType(data.EffectType,effectType);
				if(body.Length < renderNum)
				{
					ImageController imageCtrObj = null;
					switch(effectType)
					{
						case DoTweenOperator.EffectType.NORMAL:
						{
							CreateImageControler(charaDirectoryPath,data.BodyBaseObject.transform,(result)=> imageCtrObj = result,false);
							break;
						}
						case DoTweenOperator.EffectType.BLEND:
						{
							BlendImageController(charaDirectoryPath,data.EffectTime,data.BodyBaseObject.transform,(result)=> imageCtrObj = result);
							break;
						}
						case DoTweenOperator.EffectType.WIPE:
						{
							CreateImageControler(charaDirectoryPath,data.BodyBaseObject.transform,(result)=> imageCtrObj = result,false);
							break;
						}
					}
					// Only new images are placed from the database offsets; reused images keep
					// their current position.
					SetCharaPartsPosition(charName,bodyFileName,cgName,imageCtrObj);
				}
				else
				{
					switch(effectType)
					{
						case DoTweenOperator.EffectType.NORMAL:
						{
							body[i].SetupComponent(setList[i].bodyFileName);
							break;
						}
						case DoTweenOperator.EffectType.BLEND:
						{
							SubChangeImageController(setList[i].bodyFileName,data.EffectTime,body[i]);
							break;
						}
					}
				}
			}
			return setData.bodyFaceValue.ToString();
		}

		/// <summary>
		/// Face keys are faceName + ConversionDigit(faceValue) + 1 through 15, where faceValue is
		/// what SetupCharBody returned. faceImageFlag is set before any image is made, so the
		/// images created here go to the face list. Apart from that, the method mirrors
		/// SetupCharBody under the face container, reusing existing face images in order.
		/// </summary>
		public void SetupCharFace(string cgName,string charName,string faceValue,string faceName)
		{
			if(data.FaceBaseObject == null)
			{
				return;
			}
			
			int num = 1;
			Dictionary<string,RootPathManager.FaceSet> setRootPath = GameManager.Instance.RootPathManager.FaceSetRootPath;
			RootPathManager.FaceSet setData = new RootPathManager.FaceSet(0,string.Empty,string.Empty,0);
			List<RootPathManager.FaceSet> setList = new List<RootPathManager.FaceSet>();
			for(int i = 0; i < 15; i++)
			{
				string setKey = faceName+TextConversion.ConversionDigit(faceValue)+num.ToString();
				num++;
				if(!setRootPath.ContainsKey(setKey))
				{
					continue;
				}
				setData = setRootPath[setKey];
				setList.Add(setData);
			}
			LoadSprites sprite = new LoadSprites();
			ImageController[] face = data.FaceBaseObject.GetComponentsInChildren<ImageController>();
			int renderNum = 0;
			faceImageFlag = true;

			for(int i = 0; i < setList.Count; i++)
			{
				string charaRootPath = Application.streamingAssetsPath + "/" + GameManager.Instance.RootPathManager.StandRootPath[charName+cgName].charaRootPath;
				string faceFileName = setList[i].faceFileName;
				string charaDirectoryPath = charaRootPath + "/" + faceFileName;
				sprite.StandCharaBody(charaRootPath,faceFileName);
				renderNum = i + 1;
				DoTweenOperator.EffectType effectType = DoTweenOperator.EffectType.NORMAL;
				effectType = DoTweenOperator.Instance.ConvertEffectType(data.EffectType,effectType);
				if(face.Length < renderNum)
				{
					ImageController imageCtrObj = null;
					switch(effectType)
					{
						case DoTweenOperator.EffectType.NORMAL:
						{
							CreateImageControler(charaDirectoryPath,data.FaceBaseObject.transform,(result)=> imageCtrObj = result,false);
							break;
						}
						case DoTweenOperator.EffectType.BLEND:
						{
							BlendImageController(charaDirectoryPath,data.EffectTime,data.FaceBaseObject.transform,(result)=> imageCtrObj = result);
							break;
						}
						case DoTweenOperator.EffectType.WIPE:
						{
							CreateImageControler(charaDirectoryPath,data.FaceBaseObject.transform,(result)=> imageCtrObj = result,false);
							break;
						}
					}
					SetCharaPartsPosition(charName,faceFileName,cgName,imageCtrObj);
				}
				else
				{
					switch(effectType)
					{
						case DoTweenOperator.EffectType.NORMAL:
						{
							face[i].SetupComponent(setList[i].faceFileName);
							break;
						}
						case DoTweenOperator.EffectType.BLEND:
						{
							SubChangeImageController(setList[i].faceFileName,data.EffectTime,face[i]);
							break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Builds a new face without reusing anything. It scans the body keys only to take the last
		/// matching part's face value, then creates a new image under the face container for every
		/// face part found. The effect comes from effectTypeName, not data.EffectType, and BLEND
		/// uses OutExpo easing. Old face images are left in place; OldFaceCoroutine fades and
		/// destroys them.
		/// </summary>
		public void ChangeCharaFace(string cgName,string charName,string faceName,string effectTypeName)
		{
			int num = 1;
			Dictionary<string,RootPathManager.BodySet> setRootPath = GameManager.Instance.RootPathManager.BodySetRootPath;
			RootPathManager.BodySet setData = new RootPathManager.BodySet(string.Empty,string.Empty,string.Empty,0,0);
			Dictionary<string,RootPathManager.FaceSet> faceRootPath = GameManager.Instance.RootPathManager.FaceSetRootPath;
			
			RootPathManager.FaceSet setFaceData = new RootPathManager.FaceSet(0,string.Empty,string.Empty,0);

			List<RootPathManager.FaceSet> setList = new List<RootPathManager.FaceSet>();
			
			for(int i = 0; i < 15; i++)
			{
				string setKey = charName+cgName+num.ToString();
				num++;
				if(!setRootPath.ContainsKey(setKey))
				{
					continue;
				}
				setData = setRootPath[setKey];
			}
			string faceValue = setData.bodyFaceValue.ToString();
			num = 1;
			for(int i = 0; i < 15; i++)
			{
				string setKey = faceName+TextConversion.ConversionDigit(faceValue)+num.ToString();
				num++;
				if(!faceRootPath.ContainsKey(setKey))
				{
					continue;
				}
				setFaceData = faceRootPath[setKey];
				setList.Add(setFaceData);
			}
			LoadSprites sprite = new LoadSprites();
			ImageController[] face = data.FaceBaseObject.GetComponentsInChildren<ImageController>();
			int renderNum = 0;
			faceImageFlag = true;

			for(int i = 0; i < setList.Count; i++)
			{
				string charaRootPath = Application.streamingAssetsPath + "/" + GameManager.Instance.RootPathManager.StandRootPath[charName+cgName].charaRootPath;
				string faceFileName = setList[i].faceFileName;
				string charaDirectoryPath = charaRootPath + "/" + faceFileName;
				sprite.StandCharaBody(charaRootPath,faceFileName);
				renderNum = i + 1;
				DoTweenOperator.EffectType effectType = DoTweenOperator.EffectType.NORMAL;
				effectType = DoTweenOperator.Instance.ConvertEffectType(effectTypeName,effectType);
				ImageController imageCtrObj = null;
				switch(effectType)
				{
					case DoTweenOperator.EffectType.NORMAL:
					{
						CreateImageControler(charaDirectoryPath,data.FaceBaseObject.transform,(result)=> imageCtrObj = result,false);
						break;
					}
					case DoTweenOperator.EffectType.BLEND:
					{
						BlendImageController(charaDirectoryPath,data.EffectTime,data.FaceBaseObject.transform,"OutExpo",(result)=> imageCtrObj = result);
						break;
					}
					case DoTweenOperator.EffectType.WIPE:
					{
						CreateImageControler(charaDirectoryPath,data.FaceBaseObject.transform,(result)=> imageCtrObj = result,false);
						break;
					}
				}
				SetCharaPartsPosition(charName,faceFileName,cgName,imageCtrObj);
			}
			// Set after every new face image exists; with BLEND, the eased BlendImageController
			// overload has already raised the flag during the first image.
			if(faceChangeFlag)
			{
				faceCreateChangeStartFlag = true;
			}
		}

		/// <summary>
		/// Call this before ChangeCharaFace. StartCoroutine runs the coroutine up to its first
		/// yield at once, so the face images are captured now, before new ones are added, and only
		/// those are faded. Clearing the start flag here makes the next face creation the event
		/// that ends the wait.
		/// </summary>
		public void FadeOldFace(int effectTime)
		{
			faceChangeFlag = true;
			faceCreateChangeStartFlag = false;
			StartCoroutine(OldFaceCoroutine(effectTime));
		}
		private IEnumerator OldFaceCoroutine(int effectTime)
		{
			ImageController[] obj = data.FaceBaseObject.GetComponentsInChildren<ImageController>();
			float time = Calculator.GetCalcMillisecond(effectTime);
			// With a time above zero, the coroutine waits until a new face has been created. If
			// ChangeCharaFace is never called, it waits indefinitely.
			if(effectTime > 0)
			{
				yield return new WaitUntil(()=> faceCreateChangeStartFlag == true);
			}
			
			// Each captured face fades to alpha 0 with InSine easing and is destroyed when its own
			// fade completes; with effectTime 0 there is no wait and the fades start at once.
			foreach(ImageController face in obj)
			{
				FadeOut(time,face.ImageComponent,()=>
				{
					Destroy(face.gameObject);
				},"InSine");
			}
			// Cleared once the fades have been started, not when they finish.
			faceChangeFlag = false;
			yield return null;
		}

		/// <summary>
		/// Moves only the body container, in the graphic base's local space; the face container
		/// moves separately through SetPosFace.
		/// </summary>
		public void SetPosCg(Vector3 pos)
		{
			cgObject.transform.localPosition = pos;
		}
		/// <summary>
		/// x and y are scaled before the move and z is kept, e.g. pos (100,50) with factors 1.5 and
		/// 2 places the face container at (150,100).
		/// </summary>
		public void SetPosFace(Vector3 pos, float sizeWValue = 1f, float sizeHValue = 1f)
		{
			pos.x *= sizeWValue;
			pos.y *= sizeHValue;
			faceObject.transform.localPosition = pos;
		}
		public void SetIndexCg(int index)
		{
			data.CgIndex = index;
		}
		public void SetIsStandDelete(bool isStandDelete)
		{
			data.IsStandDelete = isStandDelete;
		}
		public void SetIsDispFlag(bool isDispFlag)
		{
			data.IsDispFlag = isDispFlag;
		}
		public void SetCharName(string charName)
		{
			data.CharName = charName;
		}
		/// <summary>
		/// Takes a percentage from 0 to 100 and changes only the alpha of each recorded image, e.g.
		/// 50 gives 0.5. Values outside the range are logged and ignored, and a null CG list stops
		/// the method before any face is changed.
		/// </summary>
		public void SetColor(float alphaValue)
		{
			if(IsValueRange(alphaValue,0f,100f))
			{
				return ;
			}
			float calcMoto = alphaValue / 100f;
			if(data.CgImage == null)
			{
				return ;
			}
			foreach(Image cgImage in data.CgImage)
			{
				UnityEngine.Color actualColor = cgImage.color;
				cgImage.color =new UnityEngine.Color(actualColor.r,actualColor.g,actualColor.b,calcMoto);
			}
			if(data.FaceImage == null)
			{
				return ;
			}
			foreach(Image faceImage in data.FaceImage)
			{
				UnityEngine.Color actualColor = faceImage.color;
				faceImage.color =new UnityEngine.Color(actualColor.r,actualColor.g,actualColor.b,calcMoto);
			}
		}

		/// <summary>
		/// Accepts 0 to 360 degrees and sets the root's absolute rotation about z in place, without
		/// the offset pivot the other rotation setters use and without updating Data.AngleValue.
		/// </summary>
		public  void SetRotation(float rotationValue)
		{
			if(IsValueRange(rotationValue,0f,360f))
			{
				return ;
			}
			if(data.CgImage == null)
			{
				return ;
			}
			this.gameObject.transform.rotation = Quaternion.Euler(0,0,rotationValue);
		}

		/// <summary>
		/// zAxis counts from 1: a value of 1 makes this the first sibling, which UI draws behind
		/// the later siblings.
		/// </summary>
		public void SetZAxis(int zAxis)
		{
			data.ZAxis = zAxis;
			this.gameObject.transform.SetSiblingIndex(data.ZAxis - 1);
		}
		/// <summary>
		/// Brings the layer to the front and leaves data.ZAxis unchanged.
		/// </summary>
		public void SetZAxis()
		{
			this.gameObject.transform.SetAsLastSibling();
		}

		public void SetSpType(DrawPriority.SpType spType)
		{
			data.ObjSpType = spType;
		}
		/// <summary>
		/// PriorityPos.x becomes the stored CG x plus the offset, so repeated calls do not add up,
		/// e.g. CgPos.x 100 with offset 20 gives 120 every time. The transform moves only when x
		/// differs, and the move sets z to 0.
		/// </summary>
		public void SetPriorityLocalPosX(int posXValue)
		{
			this.Data.PriorityPos = new Vector3(this.Data.CgPos.x + (float)posXValue,this.Data.PriorityPos.y,this.Data.PriorityPos.z);
			if(this.gameObject.transform.localPosition.x == this.Data.PriorityPos.x)
			{
				return;
			}
			this.gameObject.transform.localPosition = new Vector3(this.Data.PriorityPos.x,this.Data.PriorityPos.y);
		}
		public void SetPriorityLocalPosY(int posYValue)
		{
			this.Data.PriorityPos = new Vector3(this.Data.PriorityPos.x ,this.Data.CgPos.y + (float)posYValue,this.Data.PriorityPos.z);
			if(this.gameObject.transform.localPosition.y == this.Data.PriorityPos.y)
			{
				return;
			}
			this.gameObject.transform.localPosition = new Vector3(this.Data.PriorityPos.x,this.Data.PriorityPos.y);
		}
		/// <summary>
		/// Stores the CG x and moves the root to the stored CG x and y, so a y set earlier is
		/// applied as well; the early return compares x only.
		/// </summary>
		public void SetAbsolutelyPosX(int posXValue)
		{
			this.Data.CgPos = new Vector3(posXValue, this.Data.CgPos.y, this.Data.CgPos.z);
			
			if(this.gameObject.transform.localPosition.x == this.Data.CgPos.x)
			{
				return;
			}
			this.gameObject.transform.localPosition =  new Vector3(this.Data.CgPos.x, this.Data.CgPos.y);
		}
		public void SetAbsolutelyPosY(int posYValue)
		{
			this.Data.CgPos = new Vector3(this.Data.CgPos.x ,posYValue, this.Data.CgPos.z);
			if(this.gameObject.transform.localPosition.y == this.Data.CgPos.y)
			{
				return;
			}
			this.gameObject.transform.localPosition = new Vector3(this.Data.CgPos.x, this.Data.CgPos.y);
		}
		/// <summary>
		/// Sets the whole layer's alpha through the CanvasGroup, from an integer converted by
		/// Calculator.ConvertPercentage.
		/// </summary>
		public void SetAbsolutelyColor(int alphaValue)
		{
			float calcPercentage = Calculator.ConvertPercentage(alphaValue);
			this.data.CanvasGroup.alpha = calcPercentage;
		}
		/// <summary>
		/// Replaces the x scale and keeps the current y scale.
		/// </summary>
		public void SetAbsolutelyScaleX(int scaleXValue)
		{
			float calcPercentage = Calculator.ConvertPercentage(scaleXValue);
			float scaleY = this.gameObject.transform.localScale.y;
			this.gameObject.transform.localScale = new Vector3(calcPercentage, scaleY);
		}
		public void SetAbsolutelyScaleY(int scaleYValue)
		{
			float scaleX = this.gameObject.transform.localScale.x;
			float calcPercentage = Calculator.ConvertPercentage(scaleYValue);
			this.gameObject.transform.localScale = new Vector3(scaleX, calcPercentage);
		}
		/// <summary>
		/// The object turns by the stored angle about a point offset (640,-360) from its position,
		/// about half of a 1280x720 layout. RotateAround turns from the current rotation, so only
		/// the change from the stored angle is applied.
		/// </summary>
		public void SetAbsolutelyRotation(int rotationValue)
		{
			float previousAngle = Data.AngleValue;
			Data.AngleValue = rotationValue;
			RectTransform rect = this.gameObject.GetComponent<RectTransform>();
			float CenterX = 640;
			float CenterY = 360;
			Vector3 centerPos = this.transform.position + new Vector3(CenterX,-CenterY,0);
			rect.transform.RotateAround(centerPos,Vector3.forward,Data.AngleValue - previousAngle);
		}
		/// <summary>
		/// Adds directly to the transform without touching Data.CgPos, so any later absolute or
		/// relative x or y setter moves the layer back to the stored position.
		/// </summary>
		public void SetRelativePos(Vector3 pos)
		{
			this.gameObject.transform.localPosition = this.gameObject.transform.localPosition + pos;
		}
		/// <summary>
		/// Offsets add up in CgPos, e.g. CgPos.x 100 followed by +30 twice gives 160.
		/// </summary>
		public void SetRelativePosX(int posXValue)
		{
			this.Data.CgPos = new Vector3(this.Data.CgPos.x + posXValue, this.Data.CgPos.y, this.Data.CgPos.z);
			this.gameObject.transform.localPosition = new Vector3(this.Data.CgPos.x, this.Data.CgPos.y);
		}
		public void SetRelativePosY(int posYValue)
		{
			this.Data.CgPos = new Vector3(this.Data.CgPos.x ,this.Data.CgPos.y + posYValue, this.Data.CgPos.z);
			this.gameObject.transform.localPosition = new Vector3(this.Data.CgPos.x, this.Data.CgPos.y);
		}
		/// <summary>
		/// Adds the converted value to the current CanvasGroup alpha, so repeated calls add up.
		/// </summary>
		public void SetRelativeColor(int alphaValue)
		{
			float calcPercentage = Calculator.ConvertPercentage(alphaValue);
			this.data.CanvasGroup.alpha = this.data.CanvasGroup.alpha + calcPercentage;
		}
		/// <summary>
		/// Multiplies the current x scale by the converted value, so repeated calls compound rather
		/// than add.
		/// </summary>
		public void SetRelativeScaleX(int scaleXValue)
		{
			float calcPercentage = Calculator.ConvertPercentage(scaleXValue);
			float scaleX = this.gameObject.transform.localScale.x * calcPercentage;
			float scaleY = this.gameObject.transform.localScale.y;
			this.gameObject.transform.localScale = new Vector3(scaleX,scaleY);
		}
		public void SetRelativeScaleY(int scaleYValue)
		{
			float calcPercentage = Calculator.ConvertPercentage(scaleYValue);

			float scaleX = this.gameObject.transform.localScale.x;
			float scaleY = this.gameObject.transform.localScale.y * calcPercentage;
			this.gameObject.transform.localScale = new Vector3(scaleX,scaleY);
		}
		/// <summary>
		/// The change is added to the current rotation, and the stored angle keeps the total. For
		/// example, 10 then 10 again leaves the object at 20.
		/// </summary>
		public void SetRelativeRotation(int rotationValue)
		{
			Data.AngleValue = Data.AngleValue + rotationValue;
			RectTransform rect = this.gameObject.GetComponent<RectTransform>();
			float CenterX = 640;
			float CenterY = 360;
			Vector3 centerPos = this.transform.position + new Vector3(CenterX,-CenterY,0);
			Vector3 vec = new Vector3(0f,0f,1f);
			rect.transform.RotateAround(centerPos,vec,rotationValue);
		}
		/// <summary>
		/// Reads options as name and value pairs, e.g. ("xPosA", 100, "alphaR", 10), and a repeated
		/// name keeps its first value. Each value is unboxed as int, so a boxed float or long
		/// throws. Absolute options are applied before relative ones in a fixed order, whatever the
		/// argument order, so an absolute and a relative x together end at the absolute value plus
		/// the offset.
		/// </summary>
		public void SetOptions(params object[] options)
		{
			Dictionary<string,int> optionsDate = new Dictionary<string,int>();
			if(options == null)
			{
				return ;
			}
			if(options.Length == 0)
			{
				return ;
			}
			for(int i = 0; i < options.Length ; i++)
			{
				if(options[i] is string)
				{
					if(options[i] != null && options[i+1] != null)
					{
						if(optionsDate.ContainsKey((string)options[i]))
						{
							continue;
						}
						optionsDate.Add((string)options[i],(int)options[i+1]);
					}
				}
			}
			if(optionsDate.ContainsKey("xPosA"))
			{
				SetAbsolutelyPosX(optionsDate["xPosA"]);
			}
			if(optionsDate.ContainsKey("yPosA"))
			{
				SetAbsolutelyPosY(optionsDate["yPosA"]);
			}
			if(optionsDate.ContainsKey("alphaA"))
			{
				SetAbsolutelyColor(optionsDate["alphaA"]);
			}
			if(optionsDate.ContainsKey("xScaleA"))
			{
				SetAbsolutelyScaleX(optionsDate["xScaleA"]);
			}
			if(optionsDate.ContainsKey("yScaleA"))
			{
				SetAbsolutelyScaleY(optionsDate["yScaleA"]);
			}
			if(optionsDate.ContainsKey("roundA"))
			{
				SetAbsolutelyRotation(optionsDate["roundA"]);
			}
			if(optionsDate.ContainsKey("xPosR"))
			{
				SetRelativePosX(optionsDate["xPosR"]);
			}
			if(optionsDate.ContainsKey("yPosR"))
			{
				SetRelativePosY(optionsDate["yPosR"]);
			}
			if(optionsDate.ContainsKey("alphaR"))
			{
				SetRelativeColor(optionsDate["alphaR"]);
			}
			if(optionsDate.ContainsKey("xScaleR"))
			{
				SetRelativeScaleX(optionsDate["xScaleR"]);
			}
			if(optionsDate.ContainsKey("yScaleR"))
			{
				SetRelativeScaleY(optionsDate["yScaleR"]);
			}
			if(optionsDate.ContainsKey("roundR"))
			{
				SetRelativeRotation(optionsDate["roundR"]);
			}

		}

		/// <summary>
		/// Applies options in the order their names appear in the list, so a name listed twice is
		/// applied twice, which doubles relative moves and scales. Unknown names are ignored.
		/// </summary>
		public void SetOptions(GraphicSetOptions setOptions)
		{
			List<string> optionNameList = setOptions.OptionNameList;
			if(optionNameList.Count == 0)
			{
				return ;
			}
			foreach(string optionName in optionNameList)
			{
				if(optionName == "xPosA")
				{
					SetAbsolutelyPosX(setOptions.PosXValueA);
				}
				if(optionName == "yPosA")
				{
					SetAbsolutelyPosY(setOptions.PosYValueA);
				}
				if(optionName == "alphaA")
				{
					SetAbsolutelyColor(setOptions.AlphaValueA);
				}
				if(optionName == "xScaleA")
				{
					SetAbsolutelyScaleX(setOptions.ScaleXValueA);
				}
				if(optionName == "yScaleA")
				{
					SetAbsolutelyScaleY(setOptions.ScaleYValueA);
				}
				if(optionName == "roundA")
				{
					SetAbsolutelyRotation(setOptions.RotationValueA);
				}

				if(optionName == "xPosR")
				{
					SetRelativePosX(setOptions.PosXValueR);
				}
				if(optionName == "yPosR")
				{
					SetRelativePosY(setOptions.PosYValueR);
				}
				if(optionName == "alphaR")
				{
					SetRelativeColor(setOptions.AlphaValueR);
				}
				if(optionName == "xScaleR")
				{
					SetRelativeScaleX(setOptions.ScaleXValueR);
				}
				if(optionName == "yScaleR")
				{
					SetRelativeScaleY(setOptions.ScaleYValueR);
				}
				if(optionName == "roundR")
				{
					SetRelativeRotation(setOptions.RotationValueR);
				}
			}
		}
		/// <summary>
		/// Returns true when the value lies outside the inclusive range and logs an error, so
		/// callers return early on true; the bounds themselves count as inside.
		/// </summary>
		public bool IsValueRange(int motoValue,int minValue,int maxValue)
		{
			if(motoValue < minValue || motoValue > maxValue)
			{
				Debug.LogError("指定範囲値を超えています");
				return true;
			}
			return false;
		}
		public bool IsValueRange(float motoValue,float minValue,float maxValue)
		{
			if(motoValue < minValue || motoValue > maxValue)
			{
				Debug.LogError("指定範囲値を超えています");
				return true;
			}
			return false;
		}
		public override bool IsActive()
		{
			return this.gameObject.activeSelf;
		}
		public void SetActive(bool isActive)
		{
			this.gameObject.SetActive(isActive);
		}
		/// <summary>
		/// Does nothing while no CG image has been recorded. Otherwise it shows the layer at full
		/// CanvasGroup alpha before checking for a UITransition, so without one the layer simply
		/// appears. With one, it sets up the material and mask texture, runs the fade-in, and calls
		/// action when the fade ends, if an action was given.
		/// </summary>
		public void SetTransition(string textureName, string materialName, int transTime,Action action = null)
		{
			if(data.CgImage.Count == 0)
			{
				return;
			}
			SetActive(true);
			SetAlphaCanvasGroup(1);
			if(data.UITransition == null)
			{
				return;
			}
			float transitionTime = Calculator.GetCalcMillisecond(transTime);
			data.UITransition.Setup();
			data.UITransition.SetMaterial();
			data.UITransition.SetMaskTexture(textureName);
			data.UITransition.FadeInUITransition(transitionTime,()=>
			{
				if(action == null)
				{
					return;
				}
				action.Invoke();
			});
	    }

		public void SetAlphaTransition()
		{
			
		}

		public void SetAlphaCanvasGroup(float alphaValue)
		{
			data.CanvasGroup.alpha = alphaValue;
		}
		public void SetEasingName(string easingName)
		{
			data.EasingName = easingName;
		}
		/// <summary>
		/// Skipped when the object is already active. Otherwise the CanvasGroup fades in with the
		/// stored easing, and DoTweenOperator receives both a callback that sets the active state
		/// to isActive and completeAction.
		/// </summary>
		public void SetFadeIn(int fadeTime,bool isActive,Action completeAction = null)
		{
			if(IsActive())
			{
				return;
			}
			float time = Calculator.GetCalcMillisecond(fadeTime);
			DoTweenOperator.Instance.FadeIn(this.data.CanvasGroup,time,data.EasingName, ()=>
			{
				this.gameObject.SetActive(isActive);
			},completeAction);
		}

		/// <summary>
		/// With delayFlag, the fade waits nine tenths of the converted fadeTime and then runs over
		/// the converted 200, e.g. for 1000 it waits nine tenths of the converted 1000. Without
		/// delayFlag, the fade covers the whole converted time.
		/// </summary>
		public void SetFadeOut(int fadeTime,Action action,bool delayFlag = true)
		{
			float time = Calculator.GetCalcMillisecond(fadeTime);
			if(delayFlag)
			{
				float delayTime = time / 10 * 9;
				float delayFadeTime = Calculator.GetCalcMillisecond(200);
				// action is passed to the fade, so it runs once the fade has ended.
				DOVirtual.DelayedCall(delayTime,()=>
				{
					DoTweenOperator.Instance.FadeOut(this.data.CanvasGroup,delayFadeTime,data.EasingName,action);
				});
			}
			else
			{
				DoTweenOperator.Instance.FadeOut(this.data.CanvasGroup,time,data.EasingName,action);
			}

		}
		/// <summary>
		/// Rolling and pitching become the x and y of a vector with zero z, and the tween is
		/// returned so the caller can wait on it or kill it.
		/// </summary>
		public Tween SetQuake(int rollingValue, int pitchingValue, int quakeTimeValue)
		{
			float quakeTime = Calculator.GetCalcMillisecond(quakeTimeValue);
			Vector3 rollPitchValue = new Vector3((float)rollingValue,(float)pitchingValue,0f);
 
			return DoTweenOperator.Instance.Quake(this.gameObject,rollPitchValue,quakeTime,null);
		}
		/// <summary>
		/// Passes this object's UIBaseObjectController, fetched through GetComponent, and hands the
		/// easing name to DoTweenOperator unchanged.
		/// </summary>
		public void SetMove(Vector3 movePos,int moveTimeValue,String easingType)
		{
			float moveTime = Calculator.GetCalcMillisecond(moveTimeValue);

			DoTweenOperator.Instance.Move(this.gameObject.GetComponent<UIBaseObjectController>(),movePos,moveTime,easingType,null);
		}
		/// <summary>
		/// An empty or unparsable colour code falls back to opaque white, and alpha is then taken
		/// from alphaValue as a percentage, e.g. 40 gives 0.4. Nothing happens when there are no CG
		/// images, even if faces exist. Destroyed images drop out of each list because Unity
		/// objects compare equal to null once destroyed. CgFilterMaterial ends holding the material
		/// set last, from the face loop when faces exist. Unknown filter names leave the materials
		/// unchanged.
		/// </summary>
		public void SetFilter(string filterName,string colorName = "",int alphaValue = 100)
		{
			Color tempColor = new Color();
			if(!ColorUtility.TryParseHtmlString(colorName, out tempColor))
			{
				tempColor = new Color(1f,1f,1f,1f);
			}
			tempColor.a = (float)alphaValue / 100;

			if(data.CgImage.Count == 0)
			{
				return;
			}
			data.CgImage = data.CgImage.FindAll(x => x != null);
			for(int i = 0 ; i < data.CgImage.Count; i++)
			{
				switch(filterName)
				{
					case "None":
					{
						data.CgImage[i].material = null; 
						break;
					}
					case "GrayScale":
					{
						data.CgImage[i].material =  MaterialShaderOperation.Instance.GetShaderMaterial(MaterialShaderOperation.EffectTypes.Grayscale,filterName);
						MaterialShaderOperation.Instance.SetColorMaterial(data.CgImage[i].material,tempColor);
						data.CgFilterMaterial = data.CgImage[i].material;
						break;
					}
					case "Sepia":
					{
						data.CgImage[i].material =  MaterialShaderOperation.Instance.GetShaderMaterial(MaterialShaderOperation.EffectTypes.Sepia,filterName);
						MaterialShaderOperation.Instance.SetColorMaterial(data.CgImage[i].material,tempColor);
						data.CgFilterMaterial = data.CgImage[i].material;
						break;
					}
					case "NegaPosi":
					{
						data.CgImage[i].material =  MaterialShaderOperation.Instance.GetShaderMaterial(MaterialShaderOperation.EffectTypes.NegaPosi,filterName);
						MaterialShaderOperation.Instance.SetColorMaterial(data.CgImage[i].material,tempColor);
						data.CgFilterMaterial = data.CgImage[i].material;
						break;
					}
					case "Blur":
					{
						data.CgImage[i].material =  MaterialShaderOperation.Instance.GetShaderMaterial(MaterialShaderOperation.EffectTypes.Blur,filterName);
						MaterialShaderOperation.Instance.SetColorMaterial(data.CgImage[i].material,tempColor);
						data.CgFilterMaterial = data.CgImage[i].material;
						break;
					}
					case "Multiply":
					{
						data.CgImage[i].material =  MaterialShaderOperation.Instance.GetShaderMaterial(MaterialShaderOperation.EffectTypes.Multiply,filterName);
						MaterialShaderOperation.Instance.SetColorMaterial(data.CgImage[i].material,tempColor);
						data.CgFilterMaterial = data.CgImage[i].material;
						break;
					}
					case "Overlay":
					{
						data.CgImage[i].material =  MaterialShaderOperation.Instance.GetShaderMaterial(MaterialShaderOperation.EffectTypes.Overlay,filterName);
						MaterialShaderOperation.Instance.SetColorMaterial(data.CgImage[i].material,tempColor);
						data.CgFilterMaterial = data.CgImage[i].material;
						break;
					}
					case "Divide":
					{
						data.CgImage[i].material =  MaterialShaderOperation.Instance.GetShaderMaterial(MaterialShaderOperation.EffectTypes.Divide,filterName);
						MaterialShaderOperation.Instance.SetColorMaterial(data.CgImage[i].material,tempColor);
						data.CgFilterMaterial = data.CgImage[i].material;
						break;
					}
					case "Dodge":
					{
						data.CgImage[i].material =  MaterialShaderOperation.Instance.GetShaderMaterial(MaterialShaderOperation.EffectTypes.Dodge,filterName);
						MaterialShaderOperation.Instance.SetColorMaterial(data.CgImage[i].material,tempColor);
						data.CgFilterMaterial = data.CgImage[i].material;
						break;
					}
					case "Screen":
					{
						data.CgImage[i].material =  MaterialShaderOperation.Instance.GetShaderMaterial(MaterialShaderOperation.EffectTypes.Screen,filterName);
						MaterialShaderOperation.Instance.SetColorMaterial(data.CgImage[i].material,tempColor);
						data.CgFilterMaterial = data.CgImage[i].material;
						break;
					}
				}
			}
			if(data.FaceImage.Count == 0)
			{
				return;
			}
			data.FaceImage = data.FaceImage.FindAll(x => x != null);
			for(int i = 0 ; i < data.FaceImage.Count; i++)
			{
				switch(filterName)
				{
					case "None":
					{
						data.FaceImage[i].material = null; 
						break;
					}
					case "GrayScale":
					{
						data.FaceImage[i].material =  MaterialShaderOperation.Instance.GetShaderMaterial(MaterialShaderOperation.EffectTypes.Grayscale,filterName);;
						MaterialShaderOperation.Instance.SetColorMaterial(data.FaceImage[i].material,tempColor);
						data.CgFilterMaterial = data.FaceImage[i].material;
						break;
					}
					case "Sepia":
					{
						data.FaceImage[i].material =  MaterialShaderOperation.Instance.GetShaderMaterial(MaterialShaderOperation.EffectTypes.Sepia,filterName);;
						MaterialShaderOperation.Instance.SetColorMaterial(data.FaceImage[i].material,tempColor);
						data.CgFilterMaterial = data.FaceImage[i].material;
						break;
					}
					case "NegaPosi":
					{
						data.FaceImage[i].material =  MaterialShaderOperation.Instance.GetShaderMaterial(MaterialShaderOperation.EffectTypes.NegaPosi,filterName);;
						MaterialShaderOperation.Instance.SetColorMaterial(data.FaceImage[i].material,tempColor);
						data.CgFilterMaterial = data.FaceImage[i].material;
						break;
					}
					case "Blur":
					{
						data.FaceImage[i].material =  MaterialShaderOperation.Instance.GetShaderMaterial(MaterialShaderOperation.EffectTypes.Blur,filterName);;
						MaterialShaderOperation.Instance.SetColorMaterial(data.FaceImage[i].material,tempColor);
						data.CgFilterMaterial = data.FaceImage[i].material;
						break;
					}
					case "Multiply":
					{
						data.FaceImage[i].material =  MaterialShaderOperation.Instance.GetShaderMaterial(MaterialShaderOperation.EffectTypes.Multiply,filterName);;
						MaterialShaderOperation.Instance.SetColorMaterial(data.FaceImage[i].material,tempColor);
						data.CgFilterMaterial = data.FaceImage[i].material;
						break;
					}
					case "Overlay":
					{
						data.FaceImage[i].material =  MaterialShaderOperation.Instance.GetShaderMaterial(MaterialShaderOperation.EffectTypes.Overlay,filterName);;
						MaterialShaderOperation.Instance.SetColorMaterial(data.FaceImage[i].material,tempColor);
						data.CgFilterMaterial = data.FaceImage[i].material;
						break;
					}
					case "Divide":
					{
						data.FaceImage[i].material =  MaterialShaderOperation.Instance.GetShaderMaterial(MaterialShaderOperation.EffectTypes.Divide,filterName);;
						MaterialShaderOperation.Instance.SetColorMaterial(data.FaceImage[i].material,tempColor);
						data.CgFilterMaterial = data.FaceImage[i].material;
						break;
					}
					case "Dodge":
					{
						data.FaceImage[i].material =  MaterialShaderOperation.Instance.GetShaderMaterial(MaterialShaderOperation.EffectTypes.Dodge,filterName);;
						MaterialShaderOperation.Instance.SetColorMaterial(data.FaceImage[i].material,tempColor);
						data.CgFilterMaterial = data.FaceImage[i].material;
						break;
					}
					case "Screen":
					{
						data.FaceImage[i].material =  MaterialShaderOperation.Instance.GetShaderMaterial(MaterialShaderOperation.EffectTypes.Screen,filterName);;
						MaterialShaderOperation.Instance.SetColorMaterial(data.FaceImage[i].material,tempColor);
						data.CgFilterMaterial = data.FaceImage[i].material;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Parses the code the same way SetFilter does, accepting what
		/// ColorUtility.TryParseHtmlString accepts, such as "#RRGGBB" or colour names, and falls
		/// back to opaque white.
		/// </summary>
		public Color GetColor(string colorCode)
		{
			Color tempColor = new Color();
			if(!ColorUtility.TryParseHtmlString(colorCode, out tempColor))
			{
				tempColor = new Color(1f,1f,1f,1f);
			}
			return tempColor;
		}
		/// <summary>
		/// Clones the prefab under the given parent at the world origin, loads the file into it,
		/// can set its alpha to 0, and records it in the CG or face list according to
		/// faceImageFlag. The controller is handed back through callback before the method returns,
		/// which the callers rely on. Needs SetupObject to have loaded imagePrefab and created the
		/// lists.
		/// </summary>
		public void CreateImageControler(string fileName,Transform objTransform,Action<ImageController> callback,bool isAlphaZero = true)
		{
			GameObject imageObj = Instantiate(imagePrefab,Vector3.zero,Quaternion.identity,objTransform);
			ImageController imageCtrObj = imageObj.GetComponent<ImageController>();
			
			imageCtrObj.SetupComponent(fileName);
			// isAlphaZero defaults to true, so images meant for a fade start invisible; the
			// direct-create paths pass false.
			if(isAlphaZero)
			{
				Color tempColor = imageCtrObj.ImageComponent.color;
				tempColor = new Color(tempColor.r, tempColor.b,tempColor.g,0);
				imageCtrObj.ImageComponent.color = tempColor;
			}
			if(!faceImageFlag)
			{
				data.CgImage.Add(imageCtrObj.ImageComponent);
			}
			else
			{
				data.FaceImage.Add(imageCtrObj.ImageComponent);
			}

			callback(imageCtrObj);
		}
		/// <summary>
		/// Creates the image at alpha 0 and fades it to 1 over fadeTime with an empty easing name;
		/// the callback receives the controller at once, before the fade ends.
		/// </summary>
		public void BlendImageController(string fileName,int fadeTime,Transform objTransform,Action<ImageController> callback)
		{
			ImageController imageCtrObj = null;
			CreateImageControler(fileName,objTransform,(result)=> imageCtrObj = result);
			string changefileName = imageCtrObj.ImageComponent.name;
			float time = Calculator.GetCalcMillisecond(fadeTime);
			FadeIn(time,imageCtrObj.ImageComponent);
			
			callback(imageCtrObj);
		}
		
		/// <summary>
		/// Works like the other overload but uses the given easing, and when a face change is
		/// pending it releases OldFaceCoroutine as soon as this image starts fading in.
		/// </summary>
		public void BlendImageController(string fileName,int fadeTime,Transform objTransform,string easingName,Action<ImageController> callback)
		{
			ImageController imageCtrObj = null;
			CreateImageControler(fileName,objTransform,(result)=> imageCtrObj = result);
			string changefileName = imageCtrObj.ImageComponent.name;
			float time = Calculator.GetCalcMillisecond(fadeTime);
			FadeIn(time,imageCtrObj.ImageComponent,easingName);
			if(faceChangeFlag)
			{
				faceCreateChangeStartFlag = true;
			}
			callback(imageCtrObj);
		}
		
		/// <summary>
		/// Cross-fade: a visible copy of the current layer is made beside it, the main layer
		/// switches to the new file at alpha 0 and fades in over the full time, and the copy fades
		/// out over the second half and is then destroyed. For example, 1000 ms fades in over 1000
		/// ms and fades the copy out from 500 ms to 1000 ms.
		/// </summary>
		public void SubChangeImageController(string fileName,int fadeTime,ImageController mainCtr)
		{
			ImageController subImageCtr = null;
			// The copy is placed under the same parent as the main layer and starts visible, and it
			// is also added to whichever image list is active at the time.
			CreateImageControler(mainCtr.ImageComponent.name,mainCtr.transform.parent,(result)=> subImageCtr = result,false);
			
			// The main layer switches only after the copy exists, so the old picture stays on
			// screen until the fade-in covers it.
			mainCtr.SetupComponent(fileName);
			Color tempColor = mainCtr.ImageComponent.color;
			tempColor = new Color(tempColor.r, tempColor.b,tempColor.g,0);
			mainCtr.ImageComponent.color = tempColor;
			float convateTime = Calculator.GetCalcMillisecond(fadeTime);
			float callTime = convateTime / 2;
			Sequence subChangeSequence = DOTween.Sequence();
			subChangeSequence
			.OnStart(()=>
			{
				FadeIn(convateTime,mainCtr.ImageComponent);
			})
			.InsertCallback(callTime,()=>
			{
				FadeOut(callTime,subImageCtr.ImageComponent,()=>
				{
					Destroy(subImageCtr.gameObject);
				});
			});
			subChangeSequence.Play();
		}

		/// <summary>
		/// The part key is charaName + file name; it is checked as a body part first and then as a
		/// face part, and the offset of the stand found by cgName is added. E.g. a body part at
		/// (10,20) on a stand at (300,-50) is placed at (310,-30). When neither part is found, the
		/// image keeps its position.
		/// </summary>
		private void SetCharaPartsPosition(string charaName,string partsFile,string cgName,ImageController image)
		{
			string partsKey = charaName + partsFile;
			CharaData[] charaDatas = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.LoadCharaData;
			CharaData charaData = charaDatas.ToList().Find(x => x.stand_name == cgName);
			Body_parts bodyParts = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.GetBodyParts(partsKey);
			if(bodyParts != null)
			{
				image.ImageComponent.transform.localPosition = new Vector3(bodyParts.xpos + charaData.x_position, bodyParts.ypos + charaData.y_position);
				return ;
			}
			Face_parts faceParts = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.GetFaceParts(partsKey);
			if(faceParts != null)
			{
				image.ImageComponent.transform.localPosition = new Vector3(faceParts.xpos + charaData.x_position ,faceParts.ypos + charaData.y_position);
			}
		}
		/// <summary>
		/// Fades to alpha 0 with the layer's stored easing, and completeAction runs when
		/// DoTweenOperator finishes the tween.
		/// </summary>
		public void FadeOut(float time,Image image,Action completeAction)
		{
			fadeTween = DoTweenOperator.Instance.SetFadeAlpha(image,time,0,null,completeAction,data.EasingName);
		}
		public void FadeOut(float time,Image image,Action completeAction,string easingName)
		{
			fadeTween = DoTweenOperator.Instance.SetFadeAlpha(image,time,0,null,completeAction,easingName);
		}
		/// <summary>
		/// Forces alpha to 0 first, so the fade always starts from invisible even when the image
		/// was showing, and passes an empty easing name.
		/// </summary>
		public void FadeIn(float time,Image image)
		{
			image.color = new Color(image.color.r, image.color.g, image.color.b,0);
			fadeTween = DoTweenOperator.Instance.SetFadeAlpha(image,time,1,null,null,String.Empty);
		}
		public void FadeIn(float time,Image image,string easingName)
		{
			image.color = new Color(image.color.r, image.color.g, image.color.b,0);
			fadeTween = DoTweenOperator.Instance.SetFadeAlpha(image,time,1,null,null,easingName);
		}
		/// <summary>
		/// Destroys the whole layer object; Unity finishes destroying it at the end of the frame,
		/// and OnDestroy then clears the references.
		/// </summary>
		public void Destroy()
		{
			Destroy(gameObject);
		}
	}
}
