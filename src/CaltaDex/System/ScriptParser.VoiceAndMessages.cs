/*
 * Runs the script commands for ambient sound, voice, message windows, menus, dialogs and notices
 * inside the partial ScriptParser. Each handler takes the index of the current script line and
 * keeps only the text before the first line break. It then splits the text after "(" on commas
 * into the shared variableLine field and calls SubstitutionVariable. Values are picked by argument
 * count, with defaults for missing or unparsable ones. Results go to the wrappers on GameManager
 * or to AudioManager, and several handlers also record state in the SetCommandManager held by
 * SetCommandWrapper. The message and menu handlers read StatusManager.messageTextMode and set the
 * parser fields delayTime, scriptDelayFlag, menuSkipFlag or menuAutoFlag.
 */
using UnityEngine;
using CaltaDex.UI;
using System;

namespace CaltaDex.System
{
	/// <summary>
	/// スクリプト解析クラス.
	/// </summary>
	public partial class ScriptParser : MonoBehaviour
	{
        /// <summary>
        /// [環境音停止(ENV_Stop)]処理.
        /// </summary>
        /// <param name="_nowViewLine">Now view line.</param>
        private void ENV_Stop(int _nowViewLine)
		{
			// Keeps only the first physical line: the text is cut at the first character of
			// splitLinefeedn, then at the first character of splitLinefeedr, so a trailing line
			// break of either kind is dropped before the arguments are read.
			labelLine = activescriptLine[_nowViewLine].Split(splitLinefeedn[0]);
			labelLine = labelLine[0].Split(splitLinefeedr[0]);
			// 「(,)」でスクリプト引数を分割
			string kakkoStart = "(";
			string comma = ",";
			// Argument extraction shared by every handler below: for ENV_Stop(2) the split at "("
			// gives ["ENV_Stop", "2)"], the ")" is removed, and the comma split leaves ["2"] in
			// variableLine.
			variableLine = labelLine[0].Split(kakkoStart[0]);
			variableLine[1] = variableLine[1].Replace(")", string.Empty);
			variableLine = variableLine[1].Split(comma[0]);

			//デフォルト値
			var _bankIndex = 0;
			var _bankLength = 1;
			
			var _value = 0;
			// The count is taken before SubstitutionVariable runs, so it always reflects the
			// arguments as written in the script.
			_bankLength = variableLine.Length;

			//// 変数リプレイス
			SubstitutionVariable();

			// The first argument is the ambient bank to stop; text that does not parse as an int
			// leaves bank 0.
			if (int.TryParse(variableLine[0], out _value))
			{
					_bankIndex = _value;
			}
			//	StatusManager変数にセット
			SetCommandManager _command = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager;
			// The recorded ambient state is cleared before the sound is stopped, whatever bank
			// index was given.
			_command.EnvValue.ClearEnvValue();

			GameManager.Instance.WrapperManager.SoundDataWrapper.StopAmbSe(_bankIndex);

		}

		/// <summary>
		/// [環境音量(ENV_Volume)]処理.
		/// </summary>
		/// <param name="_nowViewLine">Now view line.</param>
		private void ENV_Volume(int _nowViewLine)
		{
			labelLine = activescriptLine[_nowViewLine].Split(this.splitLinefeedn[0]);
			labelLine = labelLine[0].Split(this.splitLinefeedr[0]);
			// 「(,)」でスクリプト引数を分割
			string kakkoStart = "(";
			string comma = ",";
			variableLine = labelLine[0].Split(kakkoStart[0]);
			variableLine[1] = variableLine[1].Replace(")", string.Empty);
			variableLine = variableLine[1].Split(comma[0]);

			var _bankVolume = 100;
			var _bankFadeTime = 0;

			//デフォルト値
			var _bankLength = 1;

			var _value = 0;

			_bankLength = variableLine.Length;

			//// 変数リプレイス
			SubstitutionVariable();

			// One argument sets volume only; two set volume and fade time. Any other count keeps
			// the defaults, volume 100 and fade 0, e.g. ENV_Volume(60,1000) gives volume 60 over a
			// fade of 1000.
			switch (_bankLength)
			{
				case 1:
					if (int.TryParse(variableLine[0], out _value))
					{
						_bankVolume = _value;
					}
					break;
				case 2:
					if (int.TryParse(variableLine[0], out _value))
					{
						_bankVolume = _value;
					}
					if (int.TryParse(variableLine[1], out _value))
					{
						_bankFadeTime = _value;
					}
					break;

			}
			
			// The volume is applied to the ambient sound first and then stored in the command
			// manager with the same two values.
			GameManager.Instance.WrapperManager.SoundDataWrapper.SetVolumeAmbSe(_bankVolume,_bankFadeTime);
			//	StatusManager変数にセット
			SetCommandManager _command = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager;
			_command.EnvValue.SetVolumeEnvValue(_bankVolume, _bankFadeTime);
		}

		/// <summary>
		/// [環境音エフェクト(ENV_Effect)]処理.
		/// </summary>
		/// <param name="_nowViewLine">Now view line.</param>
		private void ENV_Effect(int _nowViewLine)
		{
			labelLine = activescriptLine[_nowViewLine].Split(this.splitLinefeedn[0]);
			labelLine = labelLine[0].Split(this.splitLinefeedr[0]);
			// 「(,)」でスクリプト引数を分割
			string kakkoStart = "(";
			string comma = ",";
			variableLine = labelLine[0].Split(kakkoStart[0]);
			variableLine[1] = variableLine[1].Replace(")", string.Empty);
			variableLine = variableLine[1].Split(comma[0]);

			var _bufferEffName = string.Empty;
			//デフォルト値
			var _bankLength = 1;
		
			_bankLength = variableLine.Length;

			//// 変数リプレイス
			SubstitutionVariable();

			// variableLine always holds at least one element after Split, so the first argument is
			// taken as the effect name.
			if (variableLine.Length > 0)
			{
				_bufferEffName = variableLine[0];
			}

			// Drops the first and last characters, the quotes around the name, so "\"NONE\""
			// becomes NONE; unlike VO_Effect this is done without checking for a quote.
			_bufferEffName = _bufferEffName.Substring(1, _bufferEffName.Length - 2);

			var _filterName = _bufferEffName;
			//	StatusManager変数にセット
			SetCommandManager _command = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager;
			// NONE clears the stored ambient effect and routes ambient sound back to the mixer
			// group named AmbientSE; any other name is stored and used as the mixer group name
			// itself.
			if (_bufferEffName == "NONE")
			{
				_command.EnvEffectValue.ClearEnvEffectValue();
				AudioManager.Instance.SetMixerGroupAmbSE("AmbientSE");
			}
			else
			{
				_command.EnvEffectValue.ResisterEnvEffectValue(_filterName, string.Empty);
				AudioManager.Instance.SetMixerGroupAmbSE(_filterName);
			}


		}

		/// <summary>
		/// [環境音量記憶(ENV_Auto)]処理.
		/// </summary>
		/// <param name="_nowViewLine">Now view line.</param>
		private void ENV_Auto(int _nowViewLine)
		{
			labelLine = activescriptLine[_nowViewLine].Split(this.splitLinefeedn[0]);
			labelLine = labelLine[0].Split(this.splitLinefeedr[0]);
			// 「(,)」でスクリプト引数を分割
			string kakkoStart = "(";
			string comma = ",";
			variableLine = labelLine[0].Split(kakkoStart[0]);
			variableLine[1] = variableLine[1].Replace(")", string.Empty);
			variableLine = variableLine[1].Split(comma[0]);
			
			var _onOff = string.Empty;

		
			var _bankLength = variableLine.Length;

			//// 変数リプレイス
			SubstitutionVariable();
			// A non-empty first argument loses its surrounding quotes here, before the on/off
			// choice below.
			if(variableLine[0] != string.Empty)
			{
				variableLine[0] = variableLine[0].Substring(1, variableLine[0].Length - 2);
			}

			// Only a single non-empty argument is passed through as given; an empty argument or
			// more than one argument sets ON.
			if(_bankLength == 1)
			{
				if(variableLine[0] != string.Empty)
				{
					_onOff = variableLine[0];
				}
				else
				{
					_onOff = "ON";
				}
			}
			else
			{
				_onOff = "ON";
			}

			//	StatusManager変数にセット
			SetCommandManager _command = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager;
			_command.EnvAutoValue.SetAutoValue(_onOff);


		}

		/// <summary>
		/// [ボイス再生(VO_Play)]処理.
		/// </summary>
		/// <param name="_nowViewLine">Now view line.</param>
		private void VO_Play(int _nowViewLine)
		{
			labelLine = activescriptLine[_nowViewLine].Split(this.splitLinefeedn[0]);
			labelLine = labelLine[0].Split(this.splitLinefeedr[0]);
			// 「(,)」でスクリプト引数を分割
			string kakkoStart = "(";
			string comma = ",";
			variableLine = labelLine[0].Split(kakkoStart[0]);
			variableLine[1] = variableLine[1].Replace(")", string.Empty);
			variableLine = variableLine[1].Split(comma[0]);

			//デフォルト値
			var _bankIndex = 0;
			var _bufferVoiceName = string.Empty;
			var _bankVolume = 100;
			var _bankFadeTime = 0;
			var _bankLoopFlag = 0;
			var _bankLength = 2;

			var _value = 0;
			_bankLength = variableLine.Length;

			//// 変数リプレイス
			SubstitutionVariable();

			// Argument order is bank index, voice name, volume, fade time, loop flag; each extra
			// argument fills one more of these, and unparsable numbers keep the defaults 0, 100, 0
			// and 0.
			switch (_bankLength)
			{
				case 2:
					if (int.TryParse(variableLine[0], out _value))
					{
						_bankIndex = _value;
					}

					_bufferVoiceName = variableLine[1];
					break;
				case 3:
					if (int.TryParse(variableLine[0], out _value))
					{
						_bankIndex = _value;
					}

					_bufferVoiceName = variableLine[1];
					if (int.TryParse(variableLine[2], out _value))
					{
						_bankVolume = _value;
					}
					break;
				case 4:
					if (int.TryParse(variableLine[0], out _value))
					{
						_bankIndex = _value;
					}

					_bufferVoiceName = variableLine[1];
					if (int.TryParse(variableLine[2], out _value))
					{
						_bankVolume = _value;
					}
					if (int.TryParse(variableLine[3], out _value))
					{
						_bankFadeTime = _value;
					}

					break;
				case 5:
					if (int.TryParse(variableLine[0], out _value))
					{
						_bankIndex = _value;
					}

					_bufferVoiceName = variableLine[1];
					if (int.TryParse(variableLine[2], out _value))
					{
						_bankVolume = _value;
					}
					if (int.TryParse(variableLine[3], out _value))
					{
						_bankFadeTime = _value;
					}
					if (int.TryParse(variableLine[4], out _value))
					{
						_bankLoopFlag = _value;
					}

					break;
				// Any other count reads only the bank index and voice name, e.g. six arguments use
				// the first two and ignore the rest.
				default:
					if (int.TryParse(variableLine[0], out _value))
					{
						_bankIndex = _value;
					}

					_bufferVoiceName = variableLine[1];
					break;
			}
			
			// Quotes are stripped only when the name contains one, so an unquoted name is passed
			// on unchanged.
			if (_bufferVoiceName != string.Empty)
			{
				if (_bufferVoiceName.Contains("\""))
				{
					_bufferVoiceName = _bufferVoiceName.Substring(1, _bufferVoiceName.Length - 2);
				}
			}

			SetCommandManager _command = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager;
			// The bank's volume and fade are stored in the command manager before playback starts,
			// using the same values passed to PlayVoice.
			_command.VoiceVolumeValue.RegisterVoiceVolumeValue(_bankIndex, _bankVolume, _bankFadeTime);
			GameManager.Instance.WrapperManager.SoundDataWrapper.PlayVoice(_bankIndex, _bufferVoiceName, _bankVolume, _bankFadeTime, _bankLoopFlag);
		}

		/// <summary>
		/// [ボイス停止(VO_Stop)]処理.
		/// </summary>
		/// <param name="_nowViewLine">Now view line.</param>
		private void VO_Stop(int _nowViewLine)
		{
			labelLine = activescriptLine[_nowViewLine].Split(this.splitLinefeedn[0]);
			labelLine = labelLine[0].Split(this.splitLinefeedr[0]);
			// 「(,)」でスクリプト引数を分割
			string kakkoStart = "(";
			string comma = ",";
			variableLine = labelLine[0].Split(kakkoStart[0]);
			variableLine[1] = variableLine[1].Replace(")", string.Empty);
			variableLine = variableLine[1].Split(comma[0]);
			
			var _bankIndex = 0;
			var _bankfadeTime = 0;

			//デフォルト値
			var _bankLength = 1;

			var _value = 0;
			_bankLength = variableLine.Length;

			//// 変数リプレイス
			SubstitutionVariable();

			// The fade time is parsed but the voice stops at once.
			switch (_bankLength)
			{
				case 1:
					if (int.TryParse(variableLine[0], out _value))
					{
						_bankIndex = _value;
					}
					break;
				case 2:
					if (int.TryParse(variableLine[0], out _value))
					{
						_bankIndex = _value;
					}
					if (int.TryParse(variableLine[1], out _value))
					{
						_bankfadeTime = _value;
					}
					break;
				default:
					if (int.TryParse(variableLine[0], out _value))
					{
						_bankIndex = _value;
					}
					break;
			}
			// Only the bank index reaches StopVoice; every argument count ends here with that
			// index, defaulting to 0.
			AudioManager.Instance.StopVoice(_bankIndex);
		}

		/// <summary>
		/// [ボイス音量(VO_Volume)]処理.
		/// </summary>
		/// <param name="_nowViewLine">Now view line.</param>
		private void VO_Volume(int _nowViewLine)
		{
			labelLine = activescriptLine[_nowViewLine].Split(this.splitLinefeedn[0]);
			labelLine = labelLine[0].Split(this.splitLinefeedr[0]);
			// 「(,)」でスクリプト引数を分割
			string kakkoStart = "(";
			string comma = ",";
			variableLine = labelLine[0].Split(kakkoStart[0]);
			variableLine[1] = variableLine[1].Replace(")", string.Empty);
			variableLine = variableLine[1].Split(comma[0]);

			var _index = 0;
			
			var _bankVolume = 100;
			var _bankfadeTime = 0;

			//デフォルト値
			var _bankLength = 1;
			
			var _value = 0;
			_bankLength = variableLine.Length;

			//// 変数リプレイス
			SubstitutionVariable();

			// Arguments are bank index, volume, fade time; with one argument the volume stays 100
			// and the fade 0, and counts above three read only the index.
			switch (_bankLength)
			{
				case 1:
					if (int.TryParse(variableLine[0], out _value))
					{
						_index = _value;
					}
					break;
				case 2:
					if (int.TryParse(variableLine[0], out _value))
					{
						_index = _value;
					}
					if (int.TryParse(variableLine[1], out _value))
					{
						_bankVolume = _value;
					}
					break;
				case 3:
					if (int.TryParse(variableLine[0], out _value))
					{
						_index = _value;
					}
					if (int.TryParse(variableLine[1], out _value))
					{
						_bankVolume = _value;
					}
					if (int.TryParse(variableLine[2], out _value))
					{
						_bankfadeTime = _value;
					}
					break;
				default:
					if (int.TryParse(variableLine[0], out _value))
					{
						_index = _value;
					}
					break;
			}

			//	StatusManager変数にセット
			SetCommandManager _command = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager;
			// The same index, volume and fade are recorded in the command manager and applied to
			// the playing voice.
			_command.VoiceVolumeValue.RegisterVoiceVolumeValue(_index, _bankVolume, _bankfadeTime);
			GameManager.Instance.WrapperManager.SoundDataWrapper.SetVolumeVoice(_index, _bankVolume, _bankfadeTime);
		}

		/// <summary>
		/// [ボイス終了待ち(VO_Wait)]処理.
		/// </summary>
		/// <param name="_nowViewLine">Now view line.</param>
		private void VO_Wait(int _nowViewLine)
		{
			labelLine = activescriptLine[_nowViewLine].Split(this.splitLinefeedn[0]);
			labelLine = labelLine[0].Split(this.splitLinefeedr[0]);
			// 「(,)」でスクリプト引数を分割
			string kakkoStart = "(";
			string kakkoEnd = ")";
			string comma = ",";
			variableLine = labelLine[0].Split(kakkoStart[0]);
			variableLine[1] = variableLine[1].Replace(")", string.Empty);
			variableLine = variableLine[1].Split(comma[0]);
			
			var _index = "0";
			// With one argument this default is used, so the wait can be cancelled by any input
			// type.
			var _skip = "AllTypeCancel";

			var _bufferOndemand = 0;

			//デフォルト値
			var _bankLength = 1;

			var _value = 0;
			WaitScriptController.CancelType _cancelType;
			_bankLength = variableLine.Length;

			//// 変数リプレイス
			SubstitutionVariable();

			// The first argument is the wait value handed to WaitVoice; only with exactly two
			// arguments is the second read as a cancel type name.
			switch (_bankLength)
			{
				case 1:
					if (int.TryParse(variableLine[0], out _value)){
						_bufferOndemand = _value;
					}
					
					switch (_skip)
					{
						case "None":
							_cancelType = WaitScriptController.CancelType.None;
							break;
						case "ClickCancel":
							_cancelType = WaitScriptController.CancelType.ClickCancel;
							break;
						case "SkipCancel":
							_cancelType = WaitScriptController.CancelType.SkipCancel;
							break;
						case "CtrlCancel":
							_cancelType = WaitScriptController.CancelType.CtrlCancel;
							break;
						case "AllTypeCancel":
							_cancelType = WaitScriptController.CancelType.AllTypeCancel;
							break;
						default:
							_cancelType = WaitScriptController.CancelType.AllTypeCancel;
							break;
					}
					break;
				case 2:
					if (int.TryParse(variableLine[0], out _value))
					{
						_bufferOndemand = _value;
					}
					// A quoted name such as "\"ClickCancel\"" is unquoted before matching against
					// the CancelType names.
					_skip = variableLine[1];
					if (_skip != string.Empty)
					{
						if (_skip.Contains("\""))
						{
							_skip = _skip.Substring(1, _skip.Length - 2);
						}
					}
					switch (_skip)
					{
						case "None":
							_cancelType = WaitScriptController.CancelType.None;
							break;
						case "ClickCancel":
							_cancelType = WaitScriptController.CancelType.ClickCancel;
							break;
						case "SkipCancel":
							_cancelType = WaitScriptController.CancelType.SkipCancel;
							break;
						case "CtrlCancel":
							_cancelType = WaitScriptController.CancelType.CtrlCancel;
							break;
						case "AllTypeCancel":
							_cancelType = WaitScriptController.CancelType.AllTypeCancel;
							break;
						// Names that match no case fall back to AllTypeCancel, so a misspelled
						// cancel type still waits with all cancel types enabled.
						default:
							_cancelType = WaitScriptController.CancelType.AllTypeCancel;
							break;
					}
					break;
				default:
					if (int.TryParse(variableLine[0], out _value))
					{
						_bufferOndemand = _value;
					}
					switch (_skip)
					{
						case "None":
							_cancelType = WaitScriptController.CancelType.None;
							break;
						case "ClickCancel":
							_cancelType = WaitScriptController.CancelType.ClickCancel;
							break;
						case "SkipCancel":
							_cancelType = WaitScriptController.CancelType.SkipCancel;
							break;
						case "CtrlCancel":
							_cancelType = WaitScriptController.CancelType.CtrlCancel;
							break;
						case "AllTypeCancel":
							_cancelType = WaitScriptController.CancelType.AllTypeCancel;
							break;
						default:
							_cancelType = WaitScriptController.CancelType.AllTypeCancel;
							break;
					}
					break;
			}

			// Every branch of the outer switch assigns _cancelType, so it is always set when it
			// reaches WaitVoice.
			GameManager.Instance.WrapperManager.SoundDataWrapper.WaitVoice(_bufferOndemand, _cancelType);

		}

		/// <summary>
		/// [ボイスエフェクト(VO_Effect)]処理.
		/// </summary>
		/// <param name="_nowViewLine">Now view line.</param>
		private void VO_Effect(int _nowViewLine)
		{
			labelLine = activescriptLine[_nowViewLine].Split(this.splitLinefeedn[0]);
			labelLine = labelLine[0].Split(this.splitLinefeedr[0]);
			// 「(,)」でスクリプト引数を分割
			string kakkoStart = "(";
			string comma = ",";
			variableLine = labelLine[0].Split(kakkoStart[0]);
			variableLine[1] = variableLine[1].Replace(")", string.Empty);
			variableLine = variableLine[1].Split(comma[0]);
			

			var _bufferPlay = "0";
			
			var _bufferEffName = string.Empty;

			//デフォルト値
			var _bankLength = 1;
			
			_bankLength = variableLine.Length;

			//// 変数リプレイス
			SubstitutionVariable();

			// Only the first argument is used, as the effect name; extra arguments are ignored.
			_bufferEffName = variableLine[0];

			if (_bufferEffName != string.Empty)
			{
				if (_bufferEffName.Contains("\""))
				{
					_bufferEffName = _bufferEffName.Substring(1, _bufferEffName.Length - 2);
				}
			}

			// The name is recorded before the NONE mapping below, so the command manager stores
			// NONE rather than the Voice group name.
			GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.VoiceEffectValue.RegisterVoiceEffectValue(_bufferEffName, string.Empty);

			// NONE selects the mixer group named Voice; any other name is passed to
			// SetMixerAllVoice as the group name.
			if(_bufferEffName == "NONE")
			{

				_bufferEffName = "Voice";
			}

			AudioManager.Instance.SetMixerAllVoice(_bufferEffName);
		}

		/// <summary>
		/// [フォーカス(Msg)]処理.
		/// </summary>
		/// <param name="nowViewLine">Now view line.</param>
		public void Msg(int nowViewLine)
		{
			labelLine = activescriptLine[nowViewLine].Split(this.splitLinefeedn[0]);
			labelLine = labelLine[0].Split(this.splitLinefeedr[0]);
			// 「(,)」でスクリプト引数を分割
			string kakkoStart = "(";
			string comma = ",";
			// 引数がある場合
			if (labelLine[0].Contains(kakkoStart))
			{
				// variableLine is replaced only when the line has "("; without one, the field
				// keeps the value it already held when the count below is taken.
				variableLine = labelLine[0].Split(kakkoStart[0]);
				variableLine[1] = variableLine[1].Replace(")", string.Empty);
				variableLine = variableLine[1].Split(comma[0]);
			}

			var _bufferWindName = string.Empty;
			var _bufferOndemand = 0;
			var _bufferDispValue = MessageWindowController.DispValue.Open;

			//デフォルト値
			var _bankLength = 0;
			
			_bankLength = variableLine.Length;

			var _value = 0;
			//// 変数リプレイス
			SubstitutionVariable();

			// One argument is the window state name; a second adds the wait in milliseconds. Other
			// counts leave an empty name and wait 0, which opens the window without a wait.
			switch (_bankLength)
			{
				case 1:
                case 2:
                    _bufferWindName = variableLine[0];
					if(_bankLength == 2)
                    {
						if (int.TryParse(variableLine[1], out _value))
						{
							_bufferOndemand = _value;
						}
					}
					break;
            }

            // Outside skip mode the wait becomes delayTime in seconds; in skip mode the wait is
            // forced to 0 and delayTime is left unchanged.
            if (StatusManager.messageTextMode != StatusManager.MessageTextMode.Skip)
            {
                // For example, a wait of 1500 gives a delayTime of 1.5.
                delayTime = _bufferOndemand / 1000.0f;
            }
            else
            {
                _bufferOndemand = 0;
            }

            // Auto mode also sets scriptDelayFlag; this happens after delayTime has been set
            // above.
            if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Auto)
            {
                scriptDelayFlag = true;
            }

            if (_bufferWindName != string.Empty)
			{
				// A quoted name is unquoted, passed through TextConversion.ToTitleCase and parsed
				// as a DispValue member; Enum.Parse throws when the result names no member, and an
				// unquoted name keeps the Open default.
				if (_bufferWindName.Contains("\""))
				{
					_bufferWindName = _bufferWindName.Substring(1, _bufferWindName.Length - 2);
					var _bufferTitleCase = TextConversion.ToTitleCase(_bufferWindName);
					_bufferDispValue = (MessageWindowController.DispValue)Enum.Parse(typeof(MessageWindowController.DispValue), _bufferTitleCase);
				}
			}
			GameManager.Instance.WrapperManager.TextWindowWrapper.ShowMessageWindow(_bufferDispValue, _bufferOndemand);
		}

		/// <summary>
		/// [ウィンドウ切り替え(MsgChg)]処理.
		/// </summary>
		/// <param name="nowViewLine">Now view line.</param>
		public void MsgChg(int nowViewLine)
		{
			labelLine = activescriptLine[nowViewLine].Split(this.splitLinefeedn[0]);
			labelLine = labelLine[0].Split(this.splitLinefeedr[0]);
			// 「(,)」でスクリプト引数を分割
			string kakkoStart = "(";
			string comma = ",";
			// 引数がある場合
			if (labelLine[0].Contains(kakkoStart))
			{
				variableLine = labelLine[0].Split(kakkoStart[0]);
				variableLine[1] = variableLine[1].Replace(")", string.Empty);
				variableLine = variableLine[1].Split(comma[0]);
			}

			var _character = string.Empty;
			var _bufferWindName = string.Empty;
			var _bufferOndemand = 0;
			var _bufferDispValue = MessageWindowController.DispValue.Open;

			//デフォルト値
			var _bankLength = 0;
			
			_bankLength = variableLine.Length;

			var _value = 0;
			//// 変数リプレイス
			SubstitutionVariable();

			// Arguments are character, window state name, wait; the character is passed through as
			// written, and a count outside 1 to 3 leaves all three at their defaults.
			switch (_bankLength)
			{
				case 1:
					_character = variableLine[0];
					break;
				case 2:
					_character = variableLine[0];
					_bufferWindName = variableLine[1];
					break;
				case 3:
					_character = variableLine[0];
					_bufferWindName = variableLine[1];
					if (int.TryParse(variableLine[2], out _value)){
					_bufferOndemand = _value;
					}
					
					break;
			}

			// Same state-name handling as Msg: only a quoted name is converted, otherwise
			// DispValue.Open is sent with the character.
			if (_bufferWindName != string.Empty)
			{
				if (_bufferWindName.Contains("\""))
				{
					_bufferWindName = _bufferWindName.Substring(1, _bufferWindName.Length - 2);
					var _bufferTitleCase = TextConversion.ToTitleCase(_bufferWindName);
					_bufferDispValue = (MessageWindowController.DispValue)Enum.Parse(typeof(MessageWindowController.DispValue), _bufferTitleCase);
				}
			}
			GameManager.Instance.WrapperManager.TextWindowWrapper.MessageChange(_character, _bufferDispValue, _bufferOndemand);
		}

		/// <summary>
		/// [フォーカスダイヤログ消去(MsgClear)]処理.
		/// </summary>
		/// <param name="nowViewLine">Now view line.</param>
		public void MsgClear(int nowViewLine)
		{
			labelLine = activescriptLine[nowViewLine].Split(this.splitLinefeedn[0]);
			labelLine = labelLine[0].Split(this.splitLinefeedr[0]);
			// 「(,)」でスクリプト引数を分割
			string kakkoStart = "(";
			string comma = ",";
			// 引数がある場合
			if (labelLine[0].Contains(kakkoStart))
			{
				variableLine = labelLine[0].Split(kakkoStart[0]);
				variableLine[1] = variableLine[1].Replace(")", string.Empty);
				variableLine = variableLine[1].Split(comma[0]);
			}

			var _bufferOndemand = 0;

			//デフォルト値
			var _bankLength = 0;

			_bankLength = variableLine.Length;

			var _value = 0;
			//// 変数リプレイス
			SubstitutionVariable();

			// A single argument is the clear wait in milliseconds; other counts keep 0.
			switch (_bankLength)
			{
				case 0:
					break;
				case 1:
					if (int.TryParse(variableLine[0], out _value))
					{
						_bufferOndemand = _value;
					}
					break;
			}

            // Auto and skip modes both drop the wait to 0, so the message is cleared immediately
            // in those modes.
            if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Auto ||
                StatusManager.messageTextMode == StatusManager.MessageTextMode.Skip)
            {
                _bufferOndemand = 0;
            }


            GameManager.Instance.WrapperManager.TextWindowWrapper.MessageClear(_bufferOndemand);
		}

		/// <summary>
		/// [メッセージ位置(MsgPos)]処理.
		/// </summary>
		/// <param name="nowViewLine">Now view line.</param>
		public void MsgPos(int nowViewLine)
		{
			labelLine = activescriptLine[nowViewLine].Split(this.splitLinefeedn[0]);
			labelLine = labelLine[0].Split(this.splitLinefeedr[0]);
			// 「(,)」でスクリプト引数を分割
			string kakkoStart = "(";
			string comma = ",";
			// 引数がある場合
			if (labelLine[0].Contains(kakkoStart))
			{
				variableLine = labelLine[0].Split(kakkoStart[0]);
				variableLine[1] = variableLine[1].Replace(")", string.Empty);
				variableLine = variableLine[1].Split(comma[0]);
			}
			
			int _x = 0;
			int _y = 0;

			//デフォルト値
			var _length = 0;


			_length = variableLine.Length;

			var _value = 0;
			//// 変数リプレイス
			SubstitutionVariable();

			// One argument sets x only; two set x and y; more than two reset both to 0.
			switch (_length)
			{
				case 0:
					break;
				case 1:
					if (int.TryParse(variableLine[0], out _value))
					{
						_x = _value;
					}
					break;
				case 2:
					if (int.TryParse(variableLine[0], out _value))
					{
						_x = _value;
					}
					if (int.TryParse(variableLine[1], out _value))
					{
						_y = _value;
						// The script's y is negated before use, so MsgPos(100,50) calls
						// MessagePosition(100, -50).
						_y = -_y;
					}
					break;
				default:
					_x = 0;
					_y = 0;

					break;
			}

			GameManager.Instance.WrapperManager.TextWindowWrapper.MessagePosition(_x, _y);
		}







		/// <summary>
		/// [選択肢設置(Menu)]処理.
		/// </summary>
		/// <param name="_nowViewLine">Now view line.</param>
		private void Menu(int _nowViewLine)
		{
			labelLine = activescriptLine[_nowViewLine].Split(this.splitLinefeedn[0]);
			labelLine = labelLine[0].Split(this.splitLinefeedr[0]);
			// 「(,)」でスクリプト引数を分割
			string kakkoStart = "(";
			string comma = ",";
			variableLine = labelLine[0].Split(kakkoStart[0]);
			variableLine[1] = variableLine[1].Replace(")", string.Empty);
			variableLine = variableLine[1].Split(comma[0]);

			var _bufferIndex = 0;
			var _bufferWarning = string.Empty;
			var _bufferTarget = string.Empty;
			var _bufferGroup = 1;
			var _bufferButtonAnimationType = string.Empty;
			var _bankLength = 3;

			var _value = 0;
			_bankLength = variableLine.Length;

			//// 変数リプレイス
			SubstitutionVariable();

			// Arguments are index, warning text, jump target, group, button animation type; the
			// group defaults to 1 and the animation type to empty.
			switch (_bankLength)
			{
				case 3:
					if (int.TryParse(variableLine[0], out _value))
					{
						_bufferIndex = _value;
					}
					
					_bufferWarning = variableLine[1];
				    
					_bufferTarget = variableLine[2];
					break;
				case 4:

					if (int.TryParse(variableLine[0], out _value))
					{
						_bufferIndex = _value;
					}
					
					_bufferWarning = variableLine[1];
					
					_bufferTarget = variableLine[2];
				    // The group is a literal int if it parses; otherwise it is read as an array
				    // entry via GetArrayExists and GetArrayValue, and falls back to 1 when neither
				    // applies.
				    if (int.TryParse(variableLine[3], out _value))
					{
						_bufferGroup = _value;
					} 
					else if (GetArrayExists(variableLine[3]))
				    {
				        _bufferGroup = GetArrayValue(variableLine[3]);
				    }
				    else
				    {
				        _bufferGroup = 1;
				    }
					break;
				case 5:

					if (int.TryParse(variableLine[0], out _value))
					{
						_bufferIndex = _value;
					}
					
					_bufferWarning = variableLine[1];
					
					_bufferTarget = variableLine[2];
				    if (int.TryParse(variableLine[3], out _value))
					{
						_bufferGroup = _value;
					}
                    else if (GetArrayExists(variableLine[3]))
                    {
                        _bufferGroup = GetArrayValue(variableLine[3]);
                    }
                    else
                    {
                        _bufferGroup = 1;
                    }
                    // The animation type is passed exactly as written, quotes included.
                    _bufferButtonAnimationType = variableLine[4];

					break;
			    default:
			        if (int.TryParse(variableLine[0], out _value))
			        {
			            _bufferIndex = _value;
			        }

			        _bufferWarning = variableLine[1];

			        _bufferTarget = variableLine[2];
                    break;
        }
			
			// Only the warning text is unquoted; the target is handed to SetMenu as written.
			if (_bufferWarning != string.Empty)
			{
				if (_bufferWarning.Contains("\""))
				{
					_bufferWarning = _bufferWarning.Substring(1, _bufferWarning.Length - 2);
				}
			}
            GameManager.Instance.WrapperManager.SelectWrapper.SetMenu(_bufferIndex, _bufferWarning, _bufferTarget, _bufferGroup, _bufferButtonAnimationType);
		}

		/// <summary>
		/// [選択肢終了(MenuEnd)]処理.
		/// </summary>
		/// <param name="_nowViewLine">Now view line.</param>
		private void MenuEnd(int _nowViewLine)
		{
			labelLine = activescriptLine[_nowViewLine].Split(this.splitLinefeedn[0]);
			labelLine = labelLine[0].Split(this.splitLinefeedr[0]);
			// 「(,)」でスクリプト引数を分割
			string kakkoStart = "(";
            string kakkoEnd = ")";
            string comma = ",";
			// 引数がある場合
			if (labelLine[0].Contains(kakkoStart))
			{
				variableLine = labelLine[0].Split(kakkoStart[0]);
				variableLine[1] = variableLine[1].Replace(")", string.Empty);
				variableLine = variableLine[1].Split(comma[0]);
			}

			//意味はなし 
			var _texShowAll = true;
			var _dispEndFlag = true;

			//デフォルト値
			var _bankLength = 0;
			var _value = 0;

			_bankLength = variableLine.Length;
			//// 変数リプレイス
			SubstitutionVariable();

			// An argument of true or 1 sets the flag, false or 0 clears it; any other text, no
			// argument or several arguments keep it true.
			switch (_bankLength)
			{
				case 0:
					_dispEndFlag = true;
					break;
				case 1:
					if (variableLine[0] == "true")
					{
						_dispEndFlag = true;
					}
					else if (variableLine[0] == "false")
					{
						_dispEndFlag = false;
					} 
					else if (variableLine[0] == "1")
					{
						_dispEndFlag = true;
					}
					else if (variableLine[0] == "0")
					{
						_dispEndFlag = false;
					}
					else
					{
						_dispEndFlag = true;
					}
					
					break;
				default:
					_dispEndFlag = true;
					break;
			}

            // Skip and auto mode are recorded in menuSkipFlag and menuAutoFlag before the menu is
            // shown; neither flag is cleared here.
            if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Skip)
            {
                menuSkipFlag = true;
            }

            if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Auto)
            {
                menuAutoFlag = true;
            }


            GameManager.Instance.WrapperManager.SelectWrapper.ShowMenu(_dispEndFlag);
		}



		/// <summary>
		/// [ダイヤログ設置(Dialog)]処理.
		/// </summary>
		/// <param name="_nowViewLine">Now view line.</param>
		private void Dialog(int _nowViewLine)
		{
			labelLine = activescriptLine[_nowViewLine].Split(this.splitLinefeedn[0]);
			labelLine = labelLine[0].Split(this.splitLinefeedr[0]);
			// 「(,)」でスクリプト引数を分割
			string kakkoStart = "(";
			string kakkoEnd = ")";
			string comma = ",";
			// 引数がある場合
			if (labelLine[0].Contains(kakkoStart))
			{
				variableLine = labelLine[0].Split(kakkoStart[0]);
				variableLine[1] = variableLine[1].Replace(kakkoEnd, string.Empty);
				variableLine = variableLine[1].Split(comma[0]);
			}

			var _bufferText = string.Empty;
			var _bufferType = string.Empty;
			var _bufferYesScript = string.Empty;
			var _bufferNoScript = string.Empty;

			//デフォルト値
			var _bankLength = 0;
		    _bankLength = variableLine.Length;

			//スペシャル対応
			if (_bankLength > 0)
			{
				// The dialog text loses its first and last characters before SubstitutionVariable,
				// so the text is expected in quotes; the type name is unquoted only when it
				// contains a quote.
				variableLine[0] = variableLine[0].Substring(1, variableLine[0].Length - 2);
			}
			if (_bankLength > 1)
			{
				if (variableLine[1].Contains("\""))
				{
					variableLine[1] = variableLine[1].Substring(1, variableLine[1].Length - 2);
				}
			}
			// 変数リプレイス
			SubstitutionVariable();

			switch (_bankLength)
            {
				case 0:
					_bufferText = string.Empty;
					_bufferType = "DialogOk";
					_bufferYesScript = string.Empty;
					_bufferNoScript = string.Empty;
					break;
				case 1:
					_bufferText = variableLine[0];
					_bufferType = "DialogOk";
					_bufferYesScript = string.Empty;
					_bufferNoScript = string.Empty;
					break;
				case 2:
					_bufferText = variableLine[0];

					// The type must be one of the three names; any other name leaves _bufferType
					// as an empty string.
					switch (variableLine[1])
					{
						case "DialogOk":
							_bufferType = "DialogOk";
							break;
						case "DialogOkCan":
							_bufferType = "DialogOkCan";
							break;
						case "DialogYesNo":
							_bufferType = "DialogYesNo";
							break;
					}
					_bufferYesScript = string.Empty;
					_bufferNoScript = string.Empty;
					break;
				case 3:
					_bufferText = variableLine[0];

					switch (variableLine[1])
					{
						case "DialogOk":
							_bufferType = "DialogOk";
							break;
						case "DialogOkCan":
							_bufferType = "DialogOkCan";
							break;
						case "DialogYesNo":
							_bufferType = "DialogYesNo";
							break;
					}
					_bufferYesScript = variableLine[2];
					_bufferNoScript = string.Empty;
					break;

				case 4:
					_bufferText = variableLine[0];

					switch (variableLine[1])
					{
						case "DialogOk":
							_bufferType = "DialogOk";
							break;
						case "DialogOkCan":
							_bufferType = "DialogOkCan";
							break;
						case "DialogYesNo":
							_bufferType = "DialogYesNo";
							break;
					}
					_bufferYesScript = variableLine[2];
					_bufferNoScript = variableLine[3];
					break;
				// More than four arguments discard everything and show an empty DialogOk dialog.
				default:
					_bufferText = string.Empty;
					_bufferType = "DialogOk";
					_bufferYesScript = string.Empty;
					_bufferNoScript = string.Empty;
					break;
			}

			GameManager.Instance.WrapperManager.DialogWrapper.ShowDialog(_bufferText, _bufferType, _bufferYesScript, _bufferNoScript);
		}

		/// <summary>
		/// [移動 (Noticeact)]処理
		/// </summary>
		/// <param name="_nowViewLine">Now view line.</param>
		private void Noticeact(int _nowViewLine)
		{
			labelLine = activescriptLine[_nowViewLine].Split(this.splitLinefeedn[0]);
			labelLine = labelLine[0].Split(this.splitLinefeedr[0]);
			// 「(,)」でスクリプト引数を分割
			string kakkoStart = "(";
			string kakkoEnd = ")";
			string comma = ",";
			// 引数がある場合
			if (labelLine[0].Contains(kakkoStart))
			{
				variableLine = labelLine[0].Split(kakkoStart[0]);
				variableLine[1] = variableLine[1].Replace(kakkoEnd, string.Empty);
				variableLine = variableLine[1].Split(comma[0]);
			}

			var _bufferAnimationType = "FadeInNormal";
			var _bufferAnimationMoveTime = "0";
			var _bufferTimerCount = "false";
			

			var _AnimationType = NoticeWindowController.AnimationType.FadeInNormal;
			var _MoveTime = 0;
			var _TimerCount = false;


			var _valueint = 0;

			//デフォルト値
			var _bankLength = variableLine.Length;

			//スペシャル対応
			if (_bankLength > 0)
			{
				// The first argument, the animation name, loses its surrounding quotes before
				// substitution.
				variableLine[0] = variableLine[0].Substring(1, variableLine[0].Length - 2);
			}
			// 変数リプレイス
			SubstitutionVariable();

			switch (_bankLength)
			{
				case 0:
					_AnimationType = NoticeWindowController.AnimationType.FadeInNormal;
					_MoveTime = 0;
					_TimerCount = false;
					break;
				case 1:
					// Names map to AnimationType members; FadeInNomal is the spelling matched for
					// FadeInNormal, and unknown names also give FadeInNormal.
					switch (variableLine[0])
					{
						case "FadeInNomal":
							_AnimationType = NoticeWindowController.AnimationType.FadeInNormal;
							break;
						case "FadeInLeft":
							_AnimationType = NoticeWindowController.AnimationType.FadeInLeft;
							break;
						case "FadeInRight":
							_AnimationType = NoticeWindowController.AnimationType.FadeInRight;
							break;
						case "FadeInUp":
							_AnimationType = NoticeWindowController.AnimationType.FadeInUp;
							break;
						case "FadeInDown":
							_AnimationType = NoticeWindowController.AnimationType.FadeInDown;
							break;
						default:
							_AnimationType = NoticeWindowController.AnimationType.FadeInNormal;
							break;
					}
					_MoveTime = 0;
					_TimerCount = false;
					break;
				case 2:
					switch (variableLine[0])
					{
						case "FadeInNomal":
							_AnimationType = NoticeWindowController.AnimationType.FadeInNormal;
							break;
						case "FadeInLeft":
							_AnimationType = NoticeWindowController.AnimationType.FadeInLeft;
							break;
						case "FadeInRight":
							_AnimationType = NoticeWindowController.AnimationType.FadeInRight;
							break;
						case "FadeInUp":
							_AnimationType = NoticeWindowController.AnimationType.FadeInUp;
							break;
						case "FadeInDown":
							_AnimationType = NoticeWindowController.AnimationType.FadeInDown;
							break;
						default:
							_AnimationType = NoticeWindowController.AnimationType.FadeInNormal;
							break;
					}
					if(int.TryParse(variableLine[1],out _valueint))
					{
						_MoveTime = _valueint;
					}				
					_TimerCount = false;
					break;
				case 3:
					switch (variableLine[0])
					{
						case "FadeInNomal":
							_AnimationType = NoticeWindowController.AnimationType.FadeInNormal;
							break;
						case "FadeInLeft":
							_AnimationType = NoticeWindowController.AnimationType.FadeInLeft;
							break;
						case "FadeInRight":
							_AnimationType = NoticeWindowController.AnimationType.FadeInRight;
							break;
						case "FadeInUp":
							_AnimationType = NoticeWindowController.AnimationType.FadeInUp;
							break;
						case "FadeInDown":
							_AnimationType = NoticeWindowController.AnimationType.FadeInDown;
							break;
						default:
							_AnimationType = NoticeWindowController.AnimationType.FadeInNormal;
							break;
					}
					if (int.TryParse(variableLine[1], out _valueint))
					{
						_MoveTime = _valueint;
					}
					else
					{
						_MoveTime = 0;
					}
					// Only the exact text true turns the timer on; every other value leaves it
					// off.
					if (variableLine[2] == "true")
					{
						_TimerCount = true;
					}
					else
					{
						if (variableLine[2] == "false")
						{
							_TimerCount = false;
						}
						else
						{
							_TimerCount = false;
						}
					}
					break;
				default:
					_AnimationType = NoticeWindowController.AnimationType.FadeInNormal;
					_MoveTime = 0;
					_TimerCount = false;
					break;
			}

			// Plays the notice animation with the chosen type, move time and timer flag, without
			// setting any notice content.
			GameManager.Instance.WrapperManager.DialogWrapper.NoticeAct(_AnimationType, _MoveTime, _TimerCount);
		}

		/// <summary>
		/// [通知 (Notice)]処理
		/// </summary>
		/// <param name="_nowViewLine">Now view line.</param>
		private void Notice(int _nowViewLine)
		{
			labelLine = activescriptLine[_nowViewLine].Split(this.splitLinefeedn[0]);
			labelLine = labelLine[0].Split(this.splitLinefeedr[0]);
			// 「(,)」でスクリプト引数を分割
			string kakkoStart = "(";
			string kakkoEnd = ")";
			string comma = ",";
			// 引数がある場合
			if (labelLine[0].Contains(kakkoStart))
			{
				variableLine = labelLine[0].Split(kakkoStart[0]);
				variableLine[1] = variableLine[1].Replace(kakkoEnd, string.Empty);
				variableLine = variableLine[1].Split(comma[0]);
			}
			
			var _bufferIndicatorImage = string.Empty;
			var _bufferMessage = string.Empty;
			var _bufferPositionType = "IconLeft";
			var _bufferMessageColor = "#FFFFFF";

			var _IndicatorImage = string.Empty;
			var _Message = string.Empty;
			var _PositionType = NoticeWindowController.PositionType.IconLeft;
			var _TextColor = "#FFFFFF";

			var _AnimationType = NoticeWindowController.AnimationType.FadeInNormal;
			var _MoveTime = 0;
			var _TimerCount = false;


			var _valueint = 0;
			//デフォルト値
			var _bankLength = variableLine.Length;
			
			if(_bankLength > 0)
			{
				// The image argument and, when present, the color argument are unquoted before
				// substitution; empty ones are left as they are.
				if (variableLine[0] != string.Empty)
				{
					variableLine[0] = variableLine[0].Substring(1, variableLine[0].Length - 2);
				}
			}
			
			if (_bankLength > 2)
			{
				if (variableLine[2] != string.Empty)
				{
					variableLine[2] = variableLine[2].Substring(1, variableLine[2].Length - 2);
				}
			}
			// 変数リプレイス
			SubstitutionVariable();

			switch (_bankLength)
			{
				case 0:
					_IndicatorImage = string.Empty;
					_Message = string.Empty;
					_PositionType = NoticeWindowController.PositionType.IconLeft;
					_TextColor = "0xFFFFFF";	
					break;
				// Only a five-argument call sets content: image, message, color, move time, timer
				// flag. The color is kept at #FFFFFF when the argument is empty.
				case 5:
					_IndicatorImage = variableLine[0];
					_Message = variableLine[1];
					if(variableLine[2] != string.Empty)
					{
						_TextColor = variableLine[2];
					}
					
					if (int.TryParse(variableLine[3], out _valueint))
					{
						_MoveTime = _valueint;
					}
					else
					{
						// An unparsable move time becomes 600 rather than 0, so the notice is
						// still shown.
						_MoveTime = 600;
					}

					// Only the number 1 enables the timer; any other number or non-number leaves
					// it off.
					if (int.TryParse(variableLine[4], out _valueint))
					{
						if(_valueint == 1)
						{
							_TimerCount = true;
						}
						else
						{
							_TimerCount = false;
						}
					}
					else
					{
						_TimerCount = false;
					}
					break;

				default:
					_IndicatorImage = string.Empty;
					_Message = string.Empty;
					_PositionType = NoticeWindowController.PositionType.IconLeft;
					_TextColor = "0xFFFFFF";
					break;
			}

            // Any count other than five leaves _MoveTime at 0, so the method returns here and
            // nothing is set or shown.
            if (_MoveTime == 0) return;
            GameManager.Instance.WrapperManager.DialogWrapper.NoticeSet(_IndicatorImage, _Message, _PositionType, _TextColor);
			GameManager.Instance.WrapperManager.DialogWrapper.NoticeAct(_AnimationType, _MoveTime, _TimerCount);
		}



	}
}
