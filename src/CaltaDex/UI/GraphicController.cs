/*
 * Drives the scene's CG, background and character-sprite layers from the command system's
 * current-CG and position tables. SetDisplay queues SetupGraphicObject. That pass reads each
 * not-yet-shown entry from CgCurrentValue, creates or reuses one GraphicObjectController per slot
 * in GraphicObjectManager, and parents it through DrawPriority. It then fills the object's
 * parameters and applies positions and stacking order. When an unshown background entry exists,
 * the whole layer set is rebuilt and swapped in by SetBgTransition; otherwise only changed slots
 * are faded out and replaced. The other public methods route clear, quake, filter and move
 * commands to every object, the sprite group or one slot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Linq;
using CaltaDex;
using CaltaDex.System;
namespace CaltaDex.UI{

	/// <summary>
	/// グラフィックコントローラー
	/// </summary>
	public class GraphicController : UIBaseObjectController
	{
		//優先順位
		private DrawPriority priority = DrawPriority.Instance;
		//グラフィックマネージャー
		private GraphicObjectManager graphicManager = new GraphicObjectManager();
		//ディスプレイワークリスト
		List<IEnumerator> dispCoroutineList = new List<IEnumerator>();
		/// <summary>
		/// Coroutines handed to AppendCoroutineSequence by SetDisplay; the list is emptied when
		/// that sequence completes.
		/// </summary>
		List<IEnumerator> list = new List<IEnumerator>();

		//CG動的重複度
		SortedDictionary<string,string> cgCurrentDic = new SortedDictionary<string,string>();
		/// <summary>
		/// Snapshot of cgCurrentDic taken at the end of each SetAxis call, used on the next call to
		/// find where an outgoing slot sat in the old stacking order.
		/// </summary>
		SortedDictionary<string,string> oldCgCurrentDicObj = new SortedDictionary<string,string>();
	
		/// <summary>
		/// Same entries as cgCurrentDic, filled by SetAxis in rising Z order; its values are slot
		/// names that are parsed back into SpType.
		/// </summary>
		Dictionary<string,string> cgDic = new Dictionary<string,string>();
	
		/// <summary>
		/// Last whole-sprite-group position entry (PosSp with SpNon) found by SetupGraphicPosition;
		/// replaced each time one is found.
		/// </summary>
		CgPositionValue SpAllData = new CgPositionValue(string.Empty,string.Empty,0,0);
		/// <summary>
		/// Last background position entry applied by SetupGraphicPosition while a
		/// whole-sprite-group entry is present.
		/// </summary>
		CgPositionValue SpBgData = new CgPositionValue(string.Empty,string.Empty,0,0);

		/// <summary>
		/// Scratch state for CheckImage, kept between calls; its face lookup reads the body stored
		/// here last.
		/// </summary>
		RootPathManager.BodySet bodyData = new RootPathManager.BodySet(string.Empty,string.Empty,string.Empty,0,0);
		/// <summary>
		/// Body parts found for the character being checked; cleared at the start of each body
		/// scan.
		/// </summary>
		List<RootPathManager.BodySet> bodyDataList = new List<RootPathManager.BodySet>();
		/// <summary>
		/// Stand root path looked up for the last body found by CheckImage.
		/// </summary>
		RootPathManager.SetStandRootPath standRootData = new RootPathManager.SetStandRootPath(string.Empty,string.Empty,string.Empty);
		RootPathManager.FaceSet faceData = new RootPathManager.FaceSet(0,string.Empty,string.Empty,0);
		/// <summary>
		/// Face parts found for the face being checked; cleared before each face scan, with
		/// faceData holding the last one found.
		/// </summary>
		List<RootPathManager.FaceSet> faceDataList = new List<RootPathManager.FaceSet>();

		//全て完了しているか
		bool isAllTransition = false;

		/// <summary>
		/// グラフィックをセットアップする
		/// </summary>
		/// <value>The graphic manager.</value>
		public GraphicObjectManager GraphicManager
		{
			// Recreates the manager after OnDestroy has nulled it, so this property never returns
			// null; the methods below use the field directly instead.
			get
			{
				if(graphicManager == null)
				{
					graphicManager = new GraphicObjectManager();
				}
				
				return graphicManager;
			}
		}
		
		/// <summary>
		/// 二回目以降にTransitionのフラグを立てる
		/// </summary>
		/// <value><c>true</c> if is transition; otherwise, <c>false</c>.</value>
		public bool IsAllTransition
		{
			get{ return isAllTransition;}
		}

		/// <summary>
		/// CGが消えるときの消えるエフェクトのアニメの時間を設定する
		/// </summary>
		/// <value>The anime time.</value>
		public int				AnimeTime { get; set; }
		
		/// <summary>
		/// The on destroy.
		/// </summary>
		protected override void OnDestroy()
		{
			// Releases the shared singletons' state along with this controller's own references.
			graphicManager = null;
			MaterialShaderOperation.Instance.Clear();
			GraphicActionHandler.GetInstance().Destroy();
			priority = null;
			oldCgCurrentDicObj = null;
			faceDataList = null;
			faceData = null;
			bodyData = null;
			bodyDataList = null;
			SpBgData = null;
			SpAllData = null;
			cgDic = null;
			cgCurrentDic = null;
			// Stops any coroutine still held in either work list before the lists are dropped.
			foreach(IEnumerator ie in dispCoroutineList)
			{
				if(null != ie)
				{
					StopCoroutine(ie);
				}
			}
			foreach(IEnumerator ie in list)
			{
				if(null != ie)
				{
					StopCoroutine(ie);
				}
			}
			dispCoroutineList = null;
			list = null;
		}

		/// <summary>
		/// Queues one SetupGraphicObject pass with the given effect, time and easing, then plays
		/// the queued work as a sequence; the list is cleared when the sequence completes.
		/// </summary>
		public void SetDisplay(
			string effectType = "",
			int effectTime = 0,
			string easeingType = "")
		{
			// Recreates the display work list if PlayDispCoroutine has already run and nulled it.
			if(null == dispCoroutineList)
			{
				dispCoroutineList = new List<IEnumerator>();
			}
			list.Add(SetupGraphicObject(effectType,effectTime,easeingType));
			// The null check covers a sequence that completes after OnDestroy has set list to
			// null.
			AppendCoroutineSequence(list,() =>
			{
				if(null != list)
				{
					list.Clear();
				}
			});
		}

		/// <summary>
		/// Fades out and drops graphics for the target: every object, every sprite slot, or one
		/// slot, with PosBg meaning the SpNon background slot. Objects leave the manager at once
		/// while their fade runs, so later commands no longer find them. A slot with no object
		/// makes this a no-op.
		/// </summary>
		public void SetClear(
			DrawPriority.ScreenType targetScreen,
			DrawPriority.SpType spType,
			int fadeTime,
			bool isWait
		)
		{
			if(targetScreen == DrawPriority.ScreenType.PosAll)
			{
				graphicManager.SetAllFadeOut(fadeTime);
				graphicManager.RemoveAllGrapihcObject();
				return;
			}
			
			if(targetScreen == DrawPriority.ScreenType.PosSp && spType == DrawPriority.SpType.SpAll)
			{
				graphicManager.SetSpAllFadeOut(fadeTime);
				graphicManager.RemoveAllSpGraphicObject();
				return;
			}
			
			if(targetScreen == DrawPriority.ScreenType.PosBg)
			{
				spType = DrawPriority.SpType.SpNon;
			}
			
			if(!graphicManager.IsGraphicObject(spType))
			{
				return;
			}

			GraphicObjectController graphicObj = graphicManager.GetGraphicObject(spType);
			// When the fade completes, the sprite entries are pruned from the current-CG table and
			// the object is destroyed.
			graphicObj.SetFadeOut(fadeTime,()=>
			                      {
									GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.CgCurrentValue.RemoveSpriteCgCurrent();
									graphicObj.Destroy();
			                      
			                      },false);
			graphicManager.RemoveGraphicObject(spType);
		}

		/// <summary>
		/// 画面震度を設定する
		/// </summary>
		/// <param name="targetScreen">Target screen.</param>
		/// <param name="spType">Sp type.</param>
		/// <param name="rollingValue">Rolling value.</param>
		/// <param name="pitchingValue">Pitching value.</param>
		/// <param name="quakeTime">Quake time.</param>
		/// <param name="isWait">If set to <c>true</c> is wait.</param>
		public void SetQuake(DrawPriority.ScreenType targetScreen,
		                     DrawPriority.SpType spType,
		                     int rollingValue,
		                     int pitchingValue,
		                     int quakeTime,
		                     bool isWait)
		{
			// Recorded before any branch, so SetSyncro waits this long for ScreenQuake and
			// ScreenAll whichever target was shaken.
			GraphicActionHandler.GetInstance().QuakeWaitTime = quakeTime;
			if(targetScreen == DrawPriority.ScreenType.PosAll)
			{
				graphicManager.SetAllQuake(rollingValue,pitchingValue,quakeTime);
				return;
			}
			// The text window is shaken by DoTween directly, with rollingValue and pitchingValue
			// as the x and y strength and quakeTime converted by Calculator.GetCalcMillisecond,
			// the same conversion SetSincroCoroutine feeds to WaitForSeconds.
			if(targetScreen == DrawPriority.ScreenType.PosText)
			{
				GameObject textObject = null;
				textObject = AdventureController.GetUIObject();
				float time = Calculator.GetCalcMillisecond(quakeTime);
				Vector3 pos = new Vector3(rollingValue,pitchingValue,0f);
				DoTweenOperator.Instance.Quake(textObject,pos,time,null);
				return;
			}
			if(targetScreen == DrawPriority.ScreenType.PosSp && spType == DrawPriority.SpType.SpAll)
			{
				return;
			}
			// The background lives in the SpNon slot.
			if(targetScreen == DrawPriority.ScreenType.PosBg)
			{
				spType = DrawPriority.SpType.SpNon;
			}
			
			if(!graphicManager.IsGraphicObject(spType))
			{
				return;
			}
			GraphicObjectController graphicObj = graphicManager.GetGraphicObject(spType);
			graphicObj.SetQuake(rollingValue,pitchingValue,quakeTime);
		}

		/// <summary>
		/// スクリーンフィルター機能
		/// </summary>
		/// <param name="targetScreen">Target screen.</param>
		/// <param name="spType">Sp type.</param>
		/// <param name="filterName">Filter name.</param>
		/// <param name="colorName">Color name.</param>
		/// <param name="alphaValue">Alpha value.</param>
		public void SetFilter(DrawPriority.ScreenType targetScreen,
		                      DrawPriority.SpType spType,
		                      string filterName = "None",
		                      string colorName = "",
		                      int alphaValue = 100)
		{
			if(targetScreen == DrawPriority.ScreenType.PosAll)
			{
				graphicManager.SetAllFilter(filterName,colorName,alphaValue);
				return;
			}
			
			if(targetScreen == DrawPriority.ScreenType.PosSp && spType == DrawPriority.SpType.SpAll)
			{
				graphicManager.SetSpAllFilter(filterName,colorName,alphaValue);
				return;
			}
			
			// Unlike the clear and quake paths, a background filter goes to the SpTrans slot
			// rather than to SpNon.
			if(targetScreen == DrawPriority.ScreenType.PosBg)
			{
				targetScreen = DrawPriority.ScreenType.PosAll;
				spType = DrawPriority.SpType.SpTrans;
			}

			if(!graphicManager.IsGraphicObject(spType))
			{
				return;
			}

			GraphicObjectController graphicObj = graphicManager.GetGraphicObject(spType);
			graphicObj.SetFilter(filterName,colorName,alphaValue);
			
		}

		/// <summary>
		/// ターゲットの更新状態に同期させます
		/// </summary>
		/// <param name="target">Target.</param>
		/// <param name="isCancel">If set to <c>true</c> is cancel.</param>
		public void SetSyncro(TargetProcess target,
		                      bool isCancel)
		{
			// Both quake targets block the wait wrapper for the quake time last recorded by
			// SetQuake, using the current wait-script cancel type.
			WaitScriptController.CancelType cancelType = WaitScriptController.GetCancelType();
			switch(target)
			{
			case TargetProcess.ScreenAll:
				{
					GameManager.Instance.WrapperManager.WaitWrapper.Wait(GraphicActionHandler.GetInstance().QuakeWaitTime,cancelType,null);
					break;
				}
			case TargetProcess.ScreenDisp:
				{
					break;
				}
			case TargetProcess.ScreenFlash:
				{
					break;
				}
			case TargetProcess.ScreenQuake:
				{
					GameManager.Instance.WrapperManager.WaitWrapper.Wait(GraphicActionHandler.GetInstance().QuakeWaitTime,cancelType,null);
					break;
				}
			case TargetProcess.ScreenTrans:
				{
					break;
				}
			}
		}

		/// <summary>
		/// Sets the move.
		/// </summary>
		/// <param name="targetScreen">Target screen.</param>
		/// <param name="spType">Sp type.</param>
		/// <param name="xPos">X position.</param>
		/// <param name="yPos">Y position.</param>
		/// <param name="moveTime">Move time.</param>
		/// <param name="easingType">Easing type.</param>
		public void SetMove(DrawPriority.ScreenType targetScreen,
		                    DrawPriority.SpType spType,
		                    int xPos = 0,
		                    int yPos = 0,
		                    int moveTime = 100,
		                    string easingType = "LINEAR")
		{
			// z stays 0. Only the grouped-sprite case reads targetScreen; any other target goes
			// straight to the slot named by spType with no background remapping, and a missing
			// slot makes this a no-op.
			Vector3 pos = new Vector3(xPos,yPos);
			if(targetScreen == DrawPriority.ScreenType.PosSp && spType == DrawPriority.SpType.SpAll)
			{
				graphicManager.SetSpAllMove(pos,moveTime,easingType);
				return;
			}
			if(!graphicManager.IsGraphicObject(spType))
			{
				return;
			}
			GraphicObjectController graphicObj = graphicManager.GetGraphicObject(spType);
			graphicObj.SetMove(pos,moveTime,easingType);
		}

		public void SetCgParts(GraphicObjectController graphicObjectController,string fileName,Vector3 pos)
		{
			graphicObjectController.SetupCgParts(fileName,pos);
		}

		/// <summary>
		/// セットアップする
		/// </summary>
		public void Setup()
		{
			priority.Initialize(this.gameObject);
			Debug.Log(priority.ToString());
			// Moving to the first sibling puts this controller behind its later siblings, since in
			// Unity UI later siblings draw on top.
			gameObject.transform.SetAsFirstSibling();
		}

		/// <summary>
		/// オブジェクトを追加する
		/// </summary>
		/// <param name="spType">Sp type.</param>
		public void RegisterObject(DrawPriority.SpType spType)
		{
			// A slot that already has an object keeps its existing controller and state, so
			// calling this again for the same slot changes nothing.
			if(!graphicManager.IsGraphicObject(spType))
			{
				graphicManager.AddGraphicObject(spType);
				GraphicObjectController addGraphicObject = graphicManager.GetGraphicObject(spType);
				addGraphicObject.SetupObject();
			}
		}
		/// <summary>
		/// 親子付けをする
		/// </summary>
		/// <param name="isFrist">If set to <c>true</c> is frist.</param>
		/// <param name="targetScreen">Target screen.</param>
		/// <param name="spType">Sp type.</param>
		public void RegisterParent(bool isFrist,DrawPriority.ScreenType targetScreen,DrawPriority.SpType spType)
		{
			// Expects the slot's object to exist, as after RegisterObject; SetupGraphicObject
			// passes isFrist true when rebuilding for a background change and false otherwise. The
			// object is renamed after its slot, for example SpA becomes SpAObject.
			GraphicObjectController addGraphicObject = graphicManager.GetGraphicObject(spType);
			priority.SetParent(isFrist,targetScreen,addGraphicObject.gameObject.transform);
			addGraphicObject.gameObject.name = addGraphicObject.Data.ObjSpType.ToString()+"Object";
		}


		/// <summary>
		/// グラフィック(オブジェクト)をセットするコルーチン
		/// </summary>
		/// <returns>The graphic object.</returns>
		/// <param name="effectType">Effect type.</param>
		/// <param name="effectTime">Effect time.</param>
		/// <param name="easengType">Easeng type.</param>
		public IEnumerator SetupGraphicObject(string effectType,int effectTime,string easengType)
		{
			// Whether the background changes is decided once, up front, from the first PosBg entry
			// in the current-CG table.
			bool isBgTrans = GetIsBgTrans();
			//CG動的重複度
			SetCgCurrentValue setCgCurrentValue = 
				GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.CgCurrentValue;
			List<CgCurrentValue> cgCurrentList = setCgCurrentValue.CgCurrentValueList;
			Dictionary<string,int> changeFaceFlag = setCgCurrentValue.ChangeFaceFlag;

			// Background change: every managed object is dropped from the manager, and each
			// unshown entry is rebuilt into fresh objects parented with isFrist true before
			// SetBgTransition switches screens.
			if(isBgTrans == true)
			{
				graphicManager.RemoveAllGrapihcObject();
				for(int i=0;i<cgCurrentList.Count;i++)
				{
					// Entries already shown (IsDispFlag 1) are skipped in both branches; each
					// entry built here is set to 1 at the end, so the next pass leaves it alone.
					if(cgCurrentList[i].IsDispFlag == 1)
					{
						continue;
					}
					// Enum.Parse throws if the table holds a position or slot name that is not a
					// member of the enum.
					DrawPriority.ScreenType baseObj = (DrawPriority.ScreenType)Enum.Parse(typeof(DrawPriority.ScreenType),cgCurrentList[i].CgPosition);
					DrawPriority.SpType spObj = (DrawPriority.SpType)Enum.Parse(typeof(DrawPriority.SpType),cgCurrentList[i].CgPositionSp);
					RegisterObject(spObj);
					RegisterParent(true,baseObj,spObj);
					// Shown entries were skipped above, so isFlag is false for IsDispFlag 0 and
					// true only for values other than 0 and 1.
					bool isFlag = (cgCurrentList[i].IsDispFlag == 0 ? false : true);
					// Missing artwork leaves the slot's object registered and parented but
					// unfilled, and the entry's IsDispFlag unchanged, so a later pass tries it
					// again.
					if(!CheckImage(cgCurrentList[i].CgName,cgCurrentList[i].FaceName,cgCurrentList[i].CharaName))
					{
						continue;
					}
					RegisterDispParameter(spObj,effectType,easengType,effectTime);
					RegisterParameter(spObj,
					                  cgCurrentList[i].CgName,
					                  cgCurrentList[i].FaceName,
					                  cgCurrentList[i].CharaName,
					                  cgCurrentList[i].ZAxis,
					                  cgCurrentList[i].IsStandDelete,
					                  isFlag,
					                  cgCurrentList[i].GraphicSetOptions);
					cgCurrentList[i].IsDispFlag = 1;
				}

				SetupGraphicPosition();
				// A negative effect time asks for DoTweenOperator's default, looked up here by the
				// easing name.
				if(effectTime < 0)
				{
					effectTime = DoTweenOperator.Instance.GetDefaultEffectTime(easengType);
				}
				// Screen bases are switched before SetBgTransition, which fades between the last
				// screen base and the first.
				priority.ChangeScreenBaseObject();
				SetBgTransition(effectTime);
			}else{
				// Incremental update: destroyObj collects outgoing objects keyed by slot name, so
				// SetAxis can restack them while they fade.
				Dictionary<string,GraphicObjectController> destroyObj = new Dictionary<string,GraphicObjectController>();
				for(int i=0;i<cgCurrentList.Count;i++)
				{
					if(cgCurrentList[i].IsDispFlag == 1)
					{
						continue;
					}
					DrawPriority.ScreenType baseObj = (DrawPriority.ScreenType)Enum.Parse(typeof(DrawPriority.ScreenType),cgCurrentList[i].CgPosition);
					DrawPriority.SpType spObj = (DrawPriority.SpType)Enum.Parse(typeof(DrawPriority.SpType),cgCurrentList[i].CgPositionSp);
					
					//破棄の準備
					if(graphicManager.IsGraphicObject(spObj))
					{
						// A non-empty face-flag table decides per slot what to replace; its
						// indexer throws if this slot's name has no entry.
						if(changeFaceFlag.Count != 0)
						{
							int changeFaceInt = changeFaceFlag[cgCurrentList[i].CgPositionSp];
							GraphicObjectController graphicObj = graphicManager.GetGraphicObject(spObj);
							GraphicObjectController charaObj = graphicManager.GetGraphicObject(cgCurrentList[i].CharaName);
							switch(changeFaceInt)
							{
							// ALL: the whole slot fades out and is queued, then control leaves the
							// switch for the character check below.
							case (int)GraphicObjectManager.ChangeFaceFlag.ALL:
								{
									destroyObj.Add(cgCurrentList[i].CgPositionSp, graphicObj);
									graphicObj.SetFadeOut(effectTime,() => {graphicObj.Destroy();GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.CgCurrentValue.RemoveSpriteCgCurrent();},true);
									graphicManager.RemoveGraphicObject(spObj);
								}
								break;
							// FACE: the existing object is kept, its old face faded (at once for
							// NORMAL effects, otherwise over effectTime) and the new face set. The
							// flag is reset to NONE and the entry is marked shown. The continue
							// then skips rebuilding the slot.
							case (int)GraphicObjectManager.ChangeFaceFlag.FACE:
								{
									if(!CheckImage(cgCurrentList[i].CgName,cgCurrentList[i].FaceName,cgCurrentList[i].CharaName))
									{
										continue;
									}
									DoTweenOperator.EffectType fadeValue = DoTweenOperator.EffectType.NORMAL;
									fadeValue = DoTweenOperator.Instance.ConvertEffectType(effectType,fadeValue);
									if(fadeValue == DoTweenOperator.EffectType.NORMAL)
									{
										//旧のフェイスを削除
										graphicObj.FadeOldFace(0);
									}else{
										//旧のフェイスを削除
										graphicObj.FadeOldFace(effectTime);
									}
									//フェイスを切り替える
									graphicObj.ChangeCharaFace(cgCurrentList[i].CgName,cgCurrentList[i].CharaName,cgCurrentList[i].FaceName,effectType);
									
									setCgCurrentValue.ChangeFaceFlag[cgCurrentList[i].CgPositionSp] = (int)GraphicObjectManager.ChangeFaceFlag.NONE;
									cgCurrentList[i].IsDispFlag = 1;
									//スタンディングを保持しているので次へ
								}
								continue;
							// NONE: the slot is left untouched and the entry keeps its flag; any
							// flag value not matched by these cases goes on to the character
							// check.
							case (int)GraphicObjectManager.ChangeFaceFlag.NONE:
								{
									continue;
								}
							}
							//スタンディングを差し替える
							if(charaObj != null && !destroyObj.ContainsKey(charaObj.Data.ObjSpType.ToString()))
							{
								// The key uses the slot type as text; a slot already queued in the
								// ALL case above is skipped here.
								destroyObj.Add(charaObj.Data.ObjSpType.ToString(),charaObj);
								// The character's previous object, found by name in whatever slot
								// it used, fades out so the character is not shown twice.
								charaObj.SetFadeOut(effectTime,() => {charaObj.Destroy();GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.CgCurrentValue.RemoveSpriteCgCurrent();},true);
								graphicManager.RemoveGraphicObject(charaObj);
							}
						}else{
							// With no face flags at all, an occupied slot is always faded out and
							// replaced.
							GraphicObjectController graphicObj = graphicManager.GetGraphicObject(spObj);
							destroyObj.Add(cgCurrentList[i].CgPositionSp,graphicObj);
							graphicObj.SetFadeOut(effectTime,() => {graphicObj.Destroy();GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.CgCurrentValue.RemoveSpriteCgCurrent();},true);
							graphicManager.RemoveGraphicObject(spObj);
						}
					}else{
						// Empty slot: if this is the character's only entry, its object in another
						// slot is faded out and removed by the index taken before removal, so the
						// character moves instead of appearing twice.
						List<CgCurrentValue> findAllData = cgCurrentList.FindAll((x) => x.CharaName == cgCurrentList[i].CharaName);
						if(findAllData.Count == 1)
						{
							GraphicObjectController charaObj = graphicManager.GetGraphicObject(cgCurrentList[i].CharaName);
							if(charaObj != null)
							{
								int charaIndex = graphicManager.GetGraphicObjectIndex(charaObj);
								charaObj.SetFadeOut(effectTime,() => {charaObj.Destroy();},true);
								graphicManager.RemoveAtGraphicObject(charaIndex);
							}
						}
					}

					// Slot creation and parenting happen even when the image check below fails.
					RegisterObject(spObj);
					RegisterParent(false,baseObj,spObj);
					bool isFlag = (cgCurrentList[i].IsDispFlag == 0 ? false : true);
					if(!CheckImage(cgCurrentList[i].CgName,cgCurrentList[i].FaceName,cgCurrentList[i].CharaName))
					{
						continue;
					}
					RegisterDispParameter(spObj,effectType,easengType,effectTime);
					RegisterParameter(spObj,
					                  cgCurrentList[i].CgName,
					                  cgCurrentList[i].FaceName,
					                  cgCurrentList[i].CharaName,
					                  cgCurrentList[i].ZAxis,
					                  cgCurrentList[i].IsStandDelete,
					                  isFlag,
					                  cgCurrentList[i].GraphicSetOptions);
					cgCurrentList[i].IsDispFlag = 1;
				}
				SetupGraphicPosition();
				// SetAxis runs after positioning, so new objects get their Z order and outgoing
				// ones are restacked.
				SetAxis(destroyObj);
			}
			// Everything above runs synchronously on the first step; the single yield only lets
			// the sequence move on.
			yield return null;
		}

		/// <summary>
		/// CGの重複度からCgを作る時に後方から前方へCgを作る
		/// その上でバックしているレイヤーオブジェクトをスタンディングならスタンディングの下から
		/// 後方のCgを作成していく
		/// </summary>
		void SetAxis(Dictionary<string,GraphicObjectController> destroyObj)
		{
			SetCgCurrentValue setCgCurrentValue = 
				GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.CgCurrentValue;
			List<CgCurrentValue> cgCurrentList = setCgCurrentValue.CgCurrentValueList;

			// number starts at the lower of 1 and the smallest Z value, the start of the scan
			// below.
			int number = 1;
			cgCurrentDic.Clear();
			foreach(CgCurrentValue cgCurrentValue in cgCurrentList)
			{
				if(cgCurrentValue.CgPositionSp == "SpNon")
					continue;
				// Keys join Z value and slot name, for example Z 2 in slot SpA gives 2SpA; a
				// duplicate key makes Add throw.
				string keyValue = cgCurrentValue.ZAxis + cgCurrentValue.CgPositionSp;
				cgCurrentDic.Add(keyValue,cgCurrentValue.CgPositionSp);
				number = Math.Min(number,cgCurrentValue.ZAxis);
			}

			cgDic.Clear();
			// Gathers the entries in rising Z order starting at 1, or at the lowest Z value if
			// that is lower. This loop only ends once every key is found, so a key that is not
			// made from the slot name makes it spin forever.
			while(true)
			{
				if(cgDic.Count == cgCurrentDic.Count)
				{
					break;
				}
				foreach(CgCurrentValue cgCurrentValue in cgCurrentList)
				{
					if(cgCurrentDic.ContainsKey(number + cgCurrentValue.CgPositionSp))
					{
						cgDic.Add(number + cgCurrentValue.CgPositionSp,cgCurrentDic[number + cgCurrentValue.CgPositionSp]);
					}
				}
				number++;
			}
			
			// For each slot in Z order, the new object is told to apply its Z axis; a slot that
			// also has an outgoing object gets that object restacked first.
			foreach (var dicValue in cgDic) 
			{
				DrawPriority.SpType deleteSpType = (DrawPriority.SpType)Enum.Parse(typeof(DrawPriority.SpType),dicValue.Value);
				GraphicObjectController freshObject = graphicManager.GetGraphicObject(deleteSpType);

				//破棄の準備
				if(destroyObj.Count != 0 && destroyObj.ContainsKey(dicValue.Value))
				{
					List<string> destoryObjKeys = destroyObj.Keys.ToList();
					// Scans Z values from 0 up to the old entry count. For each old key built from
					// such a Z and an outgoing slot name, the current slot's outgoing object moves
					// to that key's index in the old sorted order plus one, and the last match
					// wins. For example, with old keys 1SpA and 1SpB and SpB outgoing, i=1 matches
					// 1SpB at index 1, giving sibling index 2.
					for(int i=0;i<oldCgCurrentDicObj.Count;i++)
					{
						foreach(string s in destoryObjKeys)
						{
							if(oldCgCurrentDicObj.ContainsKey(i + s))
							{
								int index = oldCgCurrentDicObj.Keys.ToList().IndexOf(i+s);
								destroyObj[dicValue.Value].transform.SetSiblingIndex(index + 1);
							}
						}
					}
				}
				if(freshObject != null)
				{
					freshObject.SetZAxis();
				}
			}
			// A copy is kept because cgCurrentDic is cleared and refilled on the next call.
			oldCgCurrentDicObj = new SortedDictionary<string,string>(cgCurrentDic);
		}

		
		/// <param name="spType">Sp type.</param>
		/// <param name="effectType">Effect type.</param>
		/// <param name="easingName">Easing name.</param>
		/// <param name="effectTime">Effect time.</param>
		public void RegisterDispParameter(DrawPriority.SpType spType,string effectType,string easingName,int effectTime)
		{
			// Assumes the slot's object exists. A negative effectTime is replaced by
			// DoTweenOperator's default for the stored effect type, while 0 is stored as 0.
			GraphicObjectController graphicObj = graphicManager.GetGraphicObject(spType);
			graphicObj.Data.EffectType = effectType;
			graphicObj.Data.EasingName = easingName;
			if(effectTime < 0)
			{
				int defaultTime = DoTweenOperator.Instance.GetDefaultEffectTime(graphicObj.Data.EffectType);
				graphicObj.Data.EffectTime = defaultTime;
			}else{
				graphicObj.Data.EffectTime = effectTime;
			}
		}
		
		/// <summary>
		/// パラメータをセットする
		/// </summary>
		/// <param name="spType">Sp type.</param>
		/// <param name="cgName">Cg name.</param>
		/// <param name="faceName">Face name.</param>
		/// <param name="charName">Char name.</param>
		/// <param name="zAxis">Z axis.</param>
		/// <param name="isStandDelete">If set to <c>true</c> is stand delete.</param>
		/// <param name="isDisp">If set to <c>true</c> is disp.</param>
		public void RegisterParameter(DrawPriority.SpType spType = DrawPriority.SpType.SpA,
		                              string cgName = "",
		                              string faceName = "",
		                              string charName = "",
		                              int zAxis = 1,
		                              bool isStandDelete = false,
		                              bool isDisp = false,
		                              GraphicSetOptions options = null)
		{
			// Assumes the slot's object exists; SetupCg receives the names first, then the Z
			// value, deletion flag, display flag, character name and options are stored on the
			// object.
			GraphicObjectController graphicObj = graphicManager.GetGraphicObject(spType);
			graphicObj.SetupCg(cgName,faceName,charName);
			graphicObj.SetZAxis(zAxis);
			graphicObj.SetIsStandDelete(isStandDelete);
			graphicObj.SetIsDispFlag(isDisp);
			graphicObj.SetCharName(charName);
			graphicObj.SetOptions(options);
		}
		/// <summary>
		/// グラフィックパラメータをグラフィックオブジェクトにセットする
		/// </summary>
		public void SetupGraphicPosition()
		{
			SetCgPositionValue setCgPositionValue = 
				GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.SetCgPositionValue;
			
			List<CgPositionValue> cgPositionValues = setCgPositionValue.CgPositionValueList;
			
			// With no position entries, nothing moves.
			if(cgPositionValues.Count == 0)
			{
				return;
			}
			
			bool isSpAll = false;
			// An entry of PosSp with SpNon stands for the whole sprite group; the first such entry
			// switches to group positioning, and per-slot entries are then ignored.
			for(int i=0;i<cgPositionValues.Count;i++)
			{
				if(cgPositionValues[i].CgPosition == "PosSp" && cgPositionValues[i].CgPositionSp == "SpNon")
				{
					isSpAll = true;
					SpAllData = cgPositionValues[i];
					break;
				}
			}
			
			if(isSpAll)
			{
				graphicManager.SetSpAllPriorityPos(SpAllData.PosXValue,SpAllData.PosYValue);
				// In group mode, the background is positioned only from the first PosBg entry, if
				// there is one.
				CgPositionValue bgGraphic = cgPositionValues.Find((x) => x.CgPosition == "PosBg");
				if(bgGraphic == null)
					return;
				SpBgData = bgGraphic;
				GraphicObjectController graphicObj = graphicManager.GetGraphicObject(DrawPriority.SpType.SpNon);
				graphicObj.SetPriorityLocalPosX(SpBgData.PosXValue);
				graphicObj.SetPriorityLocalPosY(SpBgData.PosYValue);
			}else{
				for(int i=0;i<cgPositionValues.Count;i++)
				{
					// Per-slot mode: each entry sets its slot's x and y; entries for slots without
					// an object are skipped, and Enum.Parse throws on unknown slot names.
					DrawPriority.SpType spTypeValue = (DrawPriority.SpType)Enum.Parse(typeof(DrawPriority.SpType),cgPositionValues[i].CgPositionSp);
					if(!graphicManager.IsGraphicObject(spTypeValue))
					{
						continue;
					}
					GraphicObjectController graphicObj = graphicManager.GetGraphicObject(spTypeValue);
					graphicObj.SetPriorityLocalPosX(cgPositionValues[i].PosXValue);
					graphicObj.SetPriorityLocalPosY(cgPositionValues[i].PosYValue);
				}
			}
		}

		/// <summary>
		/// ファイルが存在するかチェック
		/// </summary>
		/// <returns><c>true</c> 画像があります, <c>false</c> 画像が足りません.</returns>
		/// <param name="cgName">Cg name.</param>
		/// <param name="faceName">Face name.</param>
		bool CheckImage(string cgName,string faceName,string charaName)
		{
			// If this archive file exists, every check below passes, because an image counts as
			// missing only when both its loose png and this file are absent.
			string fileRootPath = Application.streamingAssetsPath + "/gis.bin";

			FileInfo fileInfo = new FileInfo(fileRootPath);

			// Names are looked up in order: background table, event CG table, then character stand
			// parts; the first table holding the name decides the result.
			if(GameManager.Instance.RootPathManager.BgSet.ContainsKey(cgName))
			{
				RootPathManager.BackGroundSet bg = GameManager.Instance.RootPathManager.BgSet[cgName];
				RootPathManager.SetBgRootPath getBgRootPath = GameManager.Instance.RootPathManager.BgRootPath[cgName];
				string dispCgRootPath = Application.streamingAssetsPath + "/" + getBgRootPath.bgRootPath;
				string filePath = dispCgRootPath + bg.bgFileName + ".png";
				FileInfo imageFileInfo = new FileInfo(filePath);
				if(!imageFileInfo.Exists && !fileInfo.Exists)
				{
					SingletonMonoBehaviour<DebugTelop>.Instance.SetDebugTelop(cgName + "がありません");
					return false;
				}
				return true;
			}

			if(GameManager.Instance.RootPathManager.CgSetTable.ContainsKey(cgName))
			{
				RootPathManager.CgSet cg = GameManager.Instance.RootPathManager.CgSetTable[cgName];
				// Event CGs are looked for under a fixed folder of the streaming assets.
				string root = "/gis/ev/";
				string filePath = Application.streamingAssetsPath + root + cg.cgFileName + ".png";
				FileInfo imageFileInfo = new FileInfo(filePath);
				if(!imageFileInfo.Exists && !fileInfo.Exists)
				{
					SingletonMonoBehaviour<DebugTelop>.Instance.SetDebugTelop(cgName + "がありません");
					return false;
				}
				return true;
			}

			int count = 1;
			Dictionary<string,RootPathManager.BodySet> bodySetRootPath = GameManager.Instance.RootPathManager.BodySetRootPath;
			Dictionary<string,RootPathManager.SetStandRootPath> getStandRootPath = GameManager.Instance.RootPathManager.StandRootPath;
			bodyDataList.Clear();
			// Body part keys are character name, CG name and a counter from 1 to 15; for example,
			// chara A with CG B tries AB1 through AB15, skipping missing counters. A found body
			// whose stand path is missing makes the indexer throw.
			for(int i=0;i<15;i++)
			{
				string key = charaName + cgName + count.ToString();
				count++;
				if(!bodySetRootPath.ContainsKey(key))
				{
					continue;
				}else{
					bodyData = bodySetRootPath[key];
					string bodyCharName = bodyData.bodyCharaName + bodyData.bodyName;
					standRootData = getStandRootPath[bodyCharName];
				}
				bodyDataList.Add(bodyData);
			}

			for(int i=0;i<bodyDataList.Count;i++)
			{
				// Every part's path uses the stand root keyed by character plus CG name, which
				// must be in the table even though the parts were found through their own keys.
				string dispCgRootPath = Application.streamingAssetsPath + "/" + GameManager.Instance.RootPathManager.StandRootPath[charaName + cgName].charaRootPath;
				string bodyFileName = bodyDataList[i].bodyFileName;
				string filePath = dispCgRootPath + "/" + bodyFileName + ".png";
				FileInfo imageFileInfo = new FileInfo(filePath);
				if(!imageFileInfo.Exists && !fileInfo.Exists)
				{
					SingletonMonoBehaviour<DebugTelop>.Instance.SetDebugTelop(charaName + "のパーツが足りません");
					return false;
				}
			}
			
			// The face scan uses the face value of the body last stored in bodyData, passed
			// through TextConversion.ConversionDigit, with the same 1 to 15 counter.
			string bodiFceValue = bodyData.bodyFaceValue.ToString();
			count = 1;
			Dictionary<string,RootPathManager.FaceSet> faceSetRootPath = GameManager.Instance.RootPathManager.FaceSetRootPath;
			faceDataList.Clear();
			for(int i=0;i<15;i++)
			{
				string key = faceName + TextConversion.ConversionDigit(bodiFceValue) + count.ToString();
				count++;
				if(!faceSetRootPath.ContainsKey(key))
				{
					continue;
				}else{
					faceData = faceSetRootPath[key];
				}
				faceDataList.Add(faceData);
			}

			for(int i=0;i<faceDataList.Count;i++)
			{
				string dispCgRootPath = Application.streamingAssetsPath + "/" + GameManager.Instance.RootPathManager.StandRootPath[charaName + cgName].charaRootPath;
				string faceFileName = faceDataList[i].faceFileName;
				string filePath = dispCgRootPath + "/" + faceFileName + ".png";
				FileInfo imageFileInfo = new FileInfo(filePath);
				if(!imageFileInfo.Exists && !fileInfo.Exists)
				{
					SingletonMonoBehaviour<DebugTelop>.Instance.SetDebugTelop(charaName + "のパーツが足りません");
					return false;
				}
			}
			// Reaching here means every found part exists; a character with no body or face
			// entries also passes.
			return true;
		}
		/// <summary>
		/// 指定した時間だけコルーチン処理
		/// </summary>
		/// <returns>The syncro coroutine.</returns>
		/// <param name="time">Time.</param>
		public IEnumerator SetSincroCoroutine(int time,Action action)
		{
			// The time is converted by Calculator.GetCalcMillisecond and handed to WaitForSeconds;
			// action is then invoked and must not be null.
			float calcuTime = Calculator.GetCalcMillisecond(time);
			yield return new WaitForSeconds(calcuTime);
			action();
		}

		/// <summary>
		/// ディスプレイのグラフィックワークリストを実行する
		/// </summary>
		public void PlayDispCoroutine()
		{
			// Runs the display work list once; on completion the field is set to null, and
			// SetDisplay recreates it when next called.
			AppendCoroutineSequence(dispCoroutineList,() => dispCoroutineList = null);
		}
		
		/// <summary>
		/// シーケンスを作って処理を回す
		/// </summary>
		/// <returns>The coroutine sequence.</returns>
		/// <param name="iEnumeratorList">I enumerator list.</param>
		public void AppendCoroutineSequence(List<IEnumerator> iEnumeratorList,Action completeAction = null)
		{
			// The sequence runs on CoroutineHandler.instance and plays the enumerators one after
			// another in list order. completeAction runs only after the last one. The list is read
			// once here, so items added later do not join this sequence.
			CoroutineSequence sequence = new CoroutineSequence(CoroutineHandler.instance);
			for(int i = 0;i < iEnumeratorList.Count;i++)
			{
				sequence.Append(iEnumeratorList[i]);
			}
			if(null != completeAction)
			{
				sequence.OnCompleted(completeAction);
			}
			sequence.Play();
		}
		
		public object[] ConvertObject(object[] obj,
		                              int posXValueA,
		                              int posYValueA,
		                              int alphaValueA,
		                              int scaleXValueA,
		                              int scaleYValueA,
		                              int rotationValueA,
		                              int posXValueR,
		                              int posYValueR,
		                              int alphaValueR,
		                              int scaleXValueR,
		                              int scaleYValueR,
		                              int rotationValueR)
		{
			// Returns a new array holding the elements of obj in their order.
			List<object> list = new List<object>();
			list.AddRange(obj);
			
			return list.ToArray();
		}
		
		/// <summary>
		/// オブジェクトの親子付けをする
		/// </summary>
		public void ObjectParentSetting()
		{
			// Takes the second screen object in DrawPriority's list and reverses the order of the
			// graphic controllers found under it. With controllers a, b, c found in that order, c
			// goes to sibling index 0, b to 1 and a to 2.
			GameObject bgPos = priority.ScreenObjectList[1].Object;
			List<GraphicObjectController> graphicObj = new List<GraphicObjectController>();
			bgPos.GetComponentsInChildren<GraphicObjectController>(graphicObj);
			int count = 0;
			for(int i=graphicObj.Count-1;i>=0;i--)
			{
				graphicObj[i].gameObject.transform.SetSiblingIndex(count);
				count++;
			}
		}
		
		/// <summary>
		/// 背景が作成する場面かどうか
		/// </summary>
		/// <returns><c>true</c>, if bg trans was gotten, <c>false</c> otherwise.</returns>
		public bool GetIsBgTrans()
		{
			bool isFlag = false;
			SetCgCurrentValue setCgCurrentValue = 
				GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.CgCurrentValue;
			List<CgCurrentValue> cgCurrentList = setCgCurrentValue.CgCurrentValueList;
			// Only the first PosBg entry counts; the result is true only when it exists and has
			// IsDispFlag 0, so a flag of 1 or any other value gives false.
			CgCurrentValue bgVaue = cgCurrentList.Find((x) => x.CgPosition == "PosBg");
			if(bgVaue != null && bgVaue.IsDispFlag == 0)
			{
				isFlag = true;
			}
			return isFlag;
		}
		
		public void SetBgTransition(int effectTime)
		{
			// The effect type stored on the background slot by RegisterDispParameter picks the
			// change. The last screen base shows the new layers, and the first is emptied, with
			// the sprite entries pruned from the current-CG table at that point.
			GraphicObjectController graphicObj = graphicManager.GetGraphicObject(DrawPriority.SpType.SpNon);
			ScreenBaseController lastScreen = priority.GetLastScreenBase();
			float time = Calculator.GetCalcMillisecond(effectTime);
			DoTweenOperator.EffectType type = DoTweenOperator.EffectType.NORMAL;
			type = DoTweenOperator.Instance.ConvertEffectType(graphicObj.Data.EffectType,type);
			ScreenBaseController deleteObj = priority.GetFristScreenBase();
			switch(type)
			{
			// NORMAL shows the new screen at once and empties the old one immediately.
			case DoTweenOperator.EffectType.NORMAL:
				{
					lastScreen.CanvasGroup.alpha = 255f;
					deleteObj.AllDeleteGraphicController();
					GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.CgCurrentValue.RemoveSpriteCgCurrent();
				}
				break;
			// BLEND starts the new screen invisible and fades it in over time with the stored
			// easing; the old one is emptied only when the fade ends.
			case DoTweenOperator.EffectType.BLEND:
				{
					lastScreen.CanvasGroup.alpha = 0f;
					DoTweenOperator.Instance.FadeIn(lastScreen.CanvasGroup,time,graphicObj.Data.EasingName,null,()=>{
						deleteObj.AllDeleteGraphicController();
						GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.CgCurrentValue.RemoveSpriteCgCurrent();
					});
				}
				break;
			// WIPE plays the effect named by the stored type as an out transition on the last
			// screen base and empties the old one in its callback.
			case DoTweenOperator.EffectType.WIPE:
				{
					string effectValue = graphicObj.Data.EffectType;
					DrawPriority.Instance.GetLastScreenBase().SetOutTransition(effectValue,time,()=>{
						deleteObj.AllDeleteGraphicController();
						GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.CgCurrentValue.RemoveSpriteCgCurrent();
					});
				}
				break;
			}
		}
		
		public void SetSpTransition()
		{
		}

		/// <summary>
		/// Destroys the graphic controller.
		/// </summary>
		public void DestroyGraphicController()
		{
			// Destroying the GameObject makes Unity call OnDestroy, which stops held coroutines
			// and releases the shared state.
			Destroy(gameObject);
		}
	}
}
