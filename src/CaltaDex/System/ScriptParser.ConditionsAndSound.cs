/*
 * Evaluates script if/else conditions and runs the wait and sound commands of the script
 * interpreter. RunIfMethod parses a condition, resolves operands through the variable tables,
 * compares them with ReturnIfMethod or ReturnIfBoolMethod and stores the result in IfStartCheck,
 * which GetEndIf reads and clears; resetIF and restartIf park and restore this if-state in the
 * Gosub copies. The commands share one parse: the current line up to its first line break, the
 * text after the first "(", every ")" removed, split on commas into the shared variableLine field,
 * whose length selects the argument layout. Most sound commands record their values in the command
 * manager, then call the sound wrapper.
 */
using CaltaDex.System;
using CaltaDex.UI;
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace CaltaDex.System
{
	public partial class ScriptParser : MonoBehaviour
	{
		/// <summary>
		/// Sets IfStartCheck for the condition on the first line of ifscriptLine, while the macro
		/// check reads activescriptLine at _nowViewLine. Tokens come from splitting on
		/// splitHalfSpace[0]; when that is a space, "if( a == 3 )" yields "if(", "a", "==", "3",
		/// ")" and compares a with 3. A line starting with neither "if" nor "else" leaves every
		/// flag at its default, so the closing chain runs ReturnIfMethod(0, 0, ""), which matches
		/// no operator and sets IfStartCheck false.
		/// </summary>
		void RunIfMethod(int _nowViewLine, int _ifRange)
		{
			// Only the text before the first splitLinefeedn[0] character is parsed; any later
			// lines of the block are not read here.
			labelLine = ifscriptLine[0].Split(new char[] { splitLinefeedn[0] });
			string oneLineReplace = labelLine[0];
			oneLineReplace = oneLineReplace.TrimStart();
			// This overwrites the shared variableLine field, so arguments an earlier command left
			// there are lost.
			variableLine = oneLineReplace.Split(new char[] { splitHalfSpace[0] });

			// local1 and local2 hold operand values for a single comparison, and in the "&&" and
			// "||" paths they are reused for the 0/1 results of the two terms.
			int local1= 0;
			int local2= 0;
			// isOR forces a false result, isElse forces true and isBool selects the string
			// comparison; the final chain tests them in that order.
			bool isBool = false;
			bool isElse = false;
			bool isAndOr = false;
			bool isOR = false;
			string valStr = string.Empty;
			string oper = string.Empty;
			string funcStr = string.Empty;
			//メソッド　マクロ用
			if(ScriptGameOrder.Instance.CheckGameMethod(activescriptLine[_nowViewLine]))
			{
				// Needs at least four tokens; with fewer the method returns and IfStartCheck keeps
				// its previous value. The right operand is variableLine[3] cut at ")", so tokens
				// "if(", "x", "==", "2)" compare the ScriptGetMethodList result with 2 using "==",
				// and int.Parse throws if that text is not a plain integer.
				if(variableLine.Length >=4 )
				{
					string spritem1 = ")";
					string[] local2split= variableLine[3].Split(spritem1[0]);
					int geto = ScriptGameOrder.Instance.ScriptGetMethodList(activescriptLine[_nowViewLine]);
					int getlocal2 = int.Parse(local2split[0]);
					IfStartCheck = ReturnIfMethod(geto, getlocal2, variableLine[2]);
				}
				// Returning here skips all flag handling below, so the macro comparison is the
				// final IfStartCheck.
				return;
			}
			// A second token containing "()" marks a function call, which is used only when the
			// line has no "&&", no "||" and fewer than four tokens.
			if(variableLine.Length > 1 && variableLine[1].Contains("()"))
			{
				funcStr = variableLine[1];
			}
			//这里开始检测else否则分支判断  
			if(oneLineReplace.StartsWith("if"))
			{
				if(oneLineReplace.Contains("&&"))
				{
					string split = "&&";
					string replace = oneLineReplace.Replace("if(", string.Empty);
					replace = replace.Replace(")", string.Empty);
					if(replace.Contains("else　"))
					{
						replace = replace.Replace("else ", string.Empty);
					}
					// Removing "if(" and every ")" and then splitting on the first character of
					// "&&" turns " x == 1 && y == 2 " into " x == 1 ", "" and " y == 2 "; the
					// empty middle piece splits to a single token and adds no judge entry.
					string[] splitreplace = replace.Split(split[0]);
					List<string> judge = new List<string>();
					for(int i= 0; i<splitreplace.Length;i++)
					{
						string[] oneblock = splitreplace[i].Split(splitHalfSpace[0]);
						// Each piece keeps its surrounding spaces, so " flag " splits into "",
						// "flag", "" (three tokens, a bare boolean) and " x == 1 " into five
						// tokens; either way the name sits at index 1.
						if (oneblock.Length == 3)
						{
							if (oneblock[1].Contains("!"))
							{
								oneblock[1] = oneblock[1].Replace("!", string.Empty);
								valStr = GetArrayString(oneblock[1]);
								oper = "!";
							}
							else
							{
								valStr = GetArrayString(oneblock[1]);
								oper = string.Empty;
							}
							if (ReturnIfBoolMethod(valStr, oper))
							{
								judge.Add("X");
							}
							else
							{
								judge.Add("Y");
							}
						}
						else if (oneblock.Length > 3)
						{
							local1 = GetArrayValue(oneblock[1]);
							local2 = GetArrayValue(oneblock[3]);
							oper = oneblock[2];

							if(ReturnIfMethod(local1, local2, oper))
							{
								judge.Add("X");
							}
							else
							{
								judge.Add("Y");
							}

						}

					}

					isAndOr = true;
					// Only the first two judge entries are read, so a third term does not affect
					// the result, and fewer than two entries makes this indexing throw.
					if(judge[0] == "X")
					{
						local1 = 1;
					}
					else
					{
						local1 = 0;
					}
					if(judge[1] == "X")
					{
						local2=1;
					}
					else
					{
						local2 = 0;
					}
					oper = split;
					// With either term false isOR forces false; otherwise both are 1 and the final
					// ReturnIfMethod(1, 1, "&&") yields true.
					if(local1 == 0 || local2 == 0)
					{
						isOR = true;
					}

				}
				else if(oneLineReplace.Contains("||"))
				{
					string split = "||";
					string replace = oneLineReplace.Replace("if(", string.Empty);
					replace = replace.Replace(")", string.Empty);
					if (replace.Contains("else　"))
					{
						replace = replace.Replace("else ", string.Empty);
					}
					string[] splitreplace = replace.Split(split[0]);
					List<string> judge = new List<string>();

					for (int i = 0; i < splitreplace.Length; i++)
					{
						string[] oneblock = splitreplace[i].Split(splitHalfSpace[0]);
						if (oneblock.Length == 3)
						{
							if (oneblock[1].Contains("!"))
							{
								oneblock[1] = oneblock[1].Replace("!", string.Empty);
								valStr = GetArrayString(oneblock[1]);
								oper = "!";
							}
							else
							{
								valStr = GetArrayString(oneblock[1]);
								oper = string.Empty;
							}
							if (ReturnIfBoolMethod(valStr, oper))
							{
								judge.Add("X");
							}
							else
							{
								judge.Add("Y");
							}
						}
						else if (oneblock.Length > 3)
						{
							local1 = GetArrayValue(oneblock[1]);
							local2 = GetArrayValue(oneblock[3]);
							oper = oneblock[2];
							if (ReturnIfMethod(local1, local2, oper))
							{
								judge.Add("X");
							}
							else
							{
								judge.Add("Y");
							}
						}

					}
					isAndOr = true;
					if (judge[0] == "X")
					{
						local1 = 1;
					}
					else
					{
						local1 = 0;
					}
					if (judge[1] == "X")
					{
						local2 = 1;
					}
					else
					{
						local2 = 0;
					}
					oper = split;
					// The result is forced false only when both terms fail; otherwise one of them
					// is 1 and ReturnIfMethod with "||" returns true.
					if (local1 == 0 && local2 == 0)
					{
						isOR = true;
					}
				}
				else if(variableLine.Length >= 4)
				{
					local1 = GetArrayValue(variableLine[1]);
					local2 = GetArrayValue(variableLine[3]);
					oper = variableLine[2];
				}
				//Bool型の判定
				else if(funcStr != string.Empty)
				{
					// The function path creates a FunctionHandling instance by reflection and
					// invokes GetReplayMode with the argument false; the bool result is lowered to
					// "true" or "false" because ReturnIfBoolMethod compares case-sensitively.
					Type type = Type.GetType("FunctionHandling");
					object functionhandling = Activator.CreateInstance(type);
					funcStr = funcStr.Replace("()",string.Empty);
					MethodInfo mi = type.GetMethod("GetReplayMode");
					bool methodResult = (bool)mi.Invoke(functionhandling, new object[]{ false });
					isBool= true;
					valStr = methodResult.ToString().ToLower();
				}
				else
				{
					// Bare variable, e.g. "if( !flag )": the "!" is stripped and the value is read
					// from the string tables. A missing variable gives an empty string, which
					// tests false with or without "!".
					isBool=true;
					if(variableLine[1].Contains("!"))
					{
						variableLine[1] = variableLine[1].Replace("!", string.Empty);
						valStr = GetArrayString(variableLine[1]);
						oper = "!";
					}
					else
					{
						valStr = GetArrayString(variableLine[1]);
						oper = string.Empty;
					}
				}

			}
			//elseif文の場合
			else if(oneLineReplace.StartsWith("else" ) && !checkIfEndProcess)
			{
				if (oneLineReplace.Contains("&&"))
				{
					string split = "&&";
					string replace = oneLineReplace.Replace("if(", string.Empty);
					replace = replace.Replace(")", string.Empty);
					if (replace.Contains("else "))
					{
						replace = replace.Replace("else ", string.Empty);
					}
					string[] splitreplace = replace.Split(split[0]);
					List<string> judge = new List<string>();
					// The "0" placeholder moves the two term results to indexes 1 and 2, which the
					// combining step reads.
					judge.Add("0");
					for (int i = 0; i < splitreplace.Length; i++)
					{
						string[] oneblock = splitreplace[i].Split(splitHalfSpace[0]);
						if (oneblock.Length == 3)
						{
							if (oneblock[1].Contains("!"))
							{
								oneblock[1] = oneblock[1].Replace("!", string.Empty);
								valStr = GetArrayString(oneblock[1]);
								oper = "!";
							}
							else
							{
								valStr = GetArrayString(oneblock[1]);
								oper = string.Empty;
							}
							if (ReturnIfBoolMethod(valStr, oper))
							{
								judge.Add("X");
							}
							else
							{
								judge.Add("Y");
							}
						}
						else if(oneblock.Length > 3)
						{
							local1 = GetArrayValue(oneblock[1]);
							local2 = GetArrayValue(oneblock[3]);
							oper = oneblock[2];

							if(ReturnIfMethod(local1, local2, oper))
							{
								judge.Add("X");
							}
							else
							{
								judge.Add("Y");
							}
						}

					}
					isAndOr = true;
					// Here isElse is set only when both terms are "X", and isOR takes the opposite
					// value, so the result is forced one way or the other without reaching
					// ReturnIfMethod.
					if(judge[1]=="X" && judge[1]==judge[2])
					{
						isElse = true;
					}
					isOR = !isElse;
				}
				else if (oneLineReplace.Contains("||"))
				{
					string split = "||";
					string replace = oneLineReplace.Replace("if(", string.Empty);
					replace = replace.Replace(")", string.Empty);
					if (replace.Contains("else "))
					{
						replace = replace.Replace("else ", string.Empty);
					}
					string[] splitreplace = replace.Split(split[0]);
					List<string> judge = new List<string>();
					judge.Add("0");
					for (int i = 0; i < splitreplace.Length; i++)
					{
						string[] oneblock = splitreplace[i].Split(splitHalfSpace[0]);
						if (oneblock.Length == 3)
						{
							if (oneblock[1].Contains("!"))
							{
								oneblock[1] = oneblock[1].Replace("!", string.Empty);
								valStr = GetArrayString(oneblock[1]);
								oper = "!";
							}
							else
							{
								valStr = GetArrayString(oneblock[1]);
								oper = string.Empty;
							}
							if (ReturnIfBoolMethod(valStr, oper))
							{
								judge.Add("X");
							}
							else
							{
								judge.Add("Y");
							}
						}
						else if (oneblock.Length > 3)
						{
							local1 = GetArrayValue(oneblock[1]);
							local2 = GetArrayValue(oneblock[3]);
							oper = oneblock[2];

							if (ReturnIfMethod(local1, local2, oper))
							{
								judge.Add("X");
							}
							else
							{
								judge.Add("Y");
							}
						}

					}
					isAndOr = true;
					// True when the first term holds or the two differ, which means at least one
					// term holds.
					if (judge[1] == "X" || judge[1]!=judge[2])
					{
						isElse = true;
					}
					isOR = !isElse;
				}
				else if(variableLine.Length >= 6)
				{
					local1 = GetArrayValue(variableLine[2]);
					local2 = GetArrayValue(variableLine[4]);
					oper = variableLine[3];
				}
				else if(variableLine.Length >= 4)
				{
					isBool = true;
					if(variableLine[2].Contains("!"))
					{
						variableLine[2] = variableLine[2].Replace("!", string.Empty);
						valStr = GetArrayString(variableLine[2]);
						oper = "!";

					}
					else
					{
						valStr = GetArrayString(variableLine[2]);
					}
				}
				else if(!elStopSE)
				{
					isElse = true;
				}
			}

			// Precedence: a forced false, then a forced true, then the numeric or string
			// comparison prepared above.
			if(isOR)
			{
				IfStartCheck = false;
			}
			else if (isElse)
			{
				IfStartCheck = true;
			}
			else if(!isBool)
			{
				IfStartCheck = ReturnIfMethod(local1, local2, oper);
			}
			else if(isBool)
			{
				IfStartCheck = ReturnIfBoolMethod(valStr, oper);

			}
		}

		/// <summary>
		/// Counts occurrences by the length lost when removing c, e.g. CountChar("a,b,c", ',') is 5
		/// - 3 = 2.
		/// </summary>
		public static int CountChar(string s, char c)
		{
			return s.Length - s.Replace(c.ToString(), string.Empty).Length;
		}

		//取出对应变量的值
		public int GetArrayValue(string _Key)
		{
			// Resolves an operand to an int by searching VariableLocal, VariableLocalreplace,
			// Ingames and Permans in that order, so the first table holding the key wins. Ingames
			// and Permans store strings that are converted with transNum; a key found nowhere is
			// converted itself, which lets numeric literals such as "3" act as operands.
			string searchString = _Key;
			int value = 0;

		
			if (VariableLocal.ContainsKey(searchString))
			{
				value = VariableLocal[searchString];
			}
			else if (VariableLocalreplace.ContainsKey(searchString))
			{
				string localstring = VariableLocalreplace[searchString];
			}
			else if (Ingames.ContainsKey(searchString))
			{
				string localstring = Ingames[searchString];
				if (localstring != "true" || localstring!="false")
				{
					value = transNum(localstring);
				}
			}
			else if (Permans.ContainsKey(searchString))
			{
				string localstring = Permans[searchString];
				if (localstring != "true" || localstring != "false")
				{
					value = transNum(localstring);
				}
			}
			else
			{
				value = transNum(searchString);
			}


			return value;
		}
		//ここでブロック変数は存在するかを検討
		public bool GetArrayExists(string _Key)
		{
			// Checks the same four tables as GetArrayValue; WaitSCR uses it to decide whether a
			// non-numeric time names a variable.
			string searchString = _Key;
			if (VariableLocal.ContainsKey(searchString))
			{
				return true;
			}
			else if (VariableLocalreplace.ContainsKey(searchString))
			{
				return true;
			}
			else if (Ingames.ContainsKey(searchString))
			{
				return true;
			}
			else if (Permans.ContainsKey(searchString))
			{
				return true;
			}

			return false;
		}
		//if変数を初期化する
		public void resetIF()
		{
			// Saves the three if-flags into their Gosub copies before clearing them; the copies
			// hold a single level, so a second call before restartIf overwrites the saved state.
			GosubcheckIfEndProcess = checkIfEndProcess;
			GosubIfStartCheck = IfStartCheck;
			GosubelStopSE = elStopSE;
			checkIfEndProcess = false;
			IfStartCheck = false;
			elStopSE = false;
		}
		//if変数を初期化する
		public void restartIf()
		{
			// Restores the flags saved by resetIF and clears the copies, so a second call without
			// another resetIF sets all three flags false.
			checkIfEndProcess = GosubcheckIfEndProcess;
			IfStartCheck = GosubIfStartCheck;
			elStopSE = GosubelStopSE;
			GosubcheckIfEndProcess = false;
			GosubIfStartCheck = false;
			GosubelStopSE = false;
		}

		//変数が文章の場合
		public string GetArrayString(string _Key)
		{
			// Reads text values from VariableLocalreplace, then VariableGlobalreplace, and returns
			// an empty string when neither holds the key.
			string searchString = _Key;
			string getString = string.Empty;

			if (VariableLocalreplace.ContainsKey(searchString))
			{
				getString = VariableLocalreplace[searchString];
			}
			else if (VariableGlobalreplace.ContainsKey(searchString))
			{
				getString = VariableGlobalreplace[searchString];
			}
			return getString;
		}
		//if文の演算子
		public bool ReturnIfMethod(int _comparison1, int _comparison2, string _operator)
		{

			int comparison1 = _comparison1;
			int comparison2 = _comparison2;
			string oper = _operator;

			// Operators are matched with Contains in this order, so ">=" and "<=" must be tested
			// before ">" and "<", which they contain. "&&" and "||" treat only the value 1 as
			// true, matching the 0/1 values RunIfMethod builds. An operator matching none,
			// including an empty one, gives false.
			if (oper.Contains("=="))
			{
				if (comparison1 == comparison2)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else if (oper.Contains("!="))
			{
				if (comparison1 != comparison2)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else if (oper.Contains(">="))
			{
				if (comparison1 >= comparison2)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else if (oper.Contains(">"))
			{
				if (comparison1 > comparison2)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else if (oper.Contains("<="))
			{
				if (comparison1 <= comparison2)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else if (oper.Contains("<"))
			{
				if (comparison1 < comparison2)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else if (oper.Contains("&&"))
			{
				if(comparison1==1 &&comparison2 == 1)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else if (oper.Contains("||"))
			{
				if (comparison1 == 1)
				{
					return true;
				}
				else if (comparison2 == 1)
				{
					return true;
				}
				else
				{
					return false;
				}
			}

			return false;
		}
		/// <summary>
		/// Only exact lowercase text counts: with "!" the result is true for "false", otherwise
		/// true for "true". Any other operator reaches the second test, because
		/// Contains(string.Empty) is always true in .NET, so a value such as "True" or an empty
		/// string gives false.
		/// </summary>
		public bool ReturnIfBoolMethod(string _comparison, string _operator)
		{
			string comparison = _comparison;
			string oper = _operator;

			if (oper.Contains("!"))
			{
				if (comparison == "false")
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else if (oper.Contains(string.Empty))
			{
				if (comparison == "true")
				{
					return true;
				}
				else

				{
					return false;
				}

			}

			return false;
		}

		/// <summary>
		/// Reports whether an if branch has already run and consumes the flag, so a second call
		/// returns false until RunIfMethod sets it again.
		/// </summary>
		public bool GetEndIf(int _nowViewLine)
		{
			if (IfStartCheck)
			{
				PushMessage("ifは実行済", string.Empty, string.Empty, string.Empty, string.Empty);
				IfStartCheck = false;
				return true;
			}
			else
			{
				PushMessage("ifはまだ実行されてない", string.Empty, string.Empty, string.Empty, string.Empty);
				return false;
			}
		}

		/// <summary>
		/// Starts a timed wait from arguments time and cancel type; for wait(500,"ClickCancel") the
		/// wait lasts 500 with ClickCancel, and an omitted type means AllTypeCancel.
		/// </summary>
		private void WaitSCR(int _nowViewLine)
		{
			// Keeps the text before the first splitLinefeedn and splitLinefeedr characters;
			// splitting at "(" then uses only the piece after the first "(", so a line without "("
			// throws on variableLine[1] and text after a second "(" is dropped.
			labelLine = activescriptLine[_nowViewLine].Split(new char[] { splitLinefeedn[0] });
			labelLine = labelLine[0].Split(new char[] { splitLinefeedr[0] });
			string splitVariableStart = "(";
			string splitVariableKanma = ",";
			variableLine = labelLine[0].Split(splitVariableStart[0]);
			variableLine[1] = variableLine[1].Replace(")", string.Empty);
			// Every ")" is removed before the comma split, so wait(500,"ClickCancel") yields 500
			// and "ClickCancel" still in its quotes.
			variableLine = variableLine[1].Split(splitVariableKanma[0]);
			string time = variableLine[0];
			string cancelStr = "AllTypeCancel";
			int sec = 0;
			SubstitutionVariable();
			//キャンセルタイプの変更
			if (variableLine.Length >= 2)
			{
				cancelStr = variableLine[1];
			}
			WaitScriptController.CancelType type;

			int shouldbeInt;
			// The time is an integer literal, else a variable known to GetArrayExists, else zero.
			if (int.TryParse(time, out shouldbeInt))
			{
				sec = shouldbeInt;
			}
			else if (GetArrayExists(time))
			{
				sec = GetArrayValue(time);
			}
			else
			{
				sec = 0;
			}
			//StringのInt変換 時間には変数が使われている可能性のあるので
			//キャンセルタイプチェック
			if (cancelStr != string.Empty && cancelStr.Contains("\""))
			{
				cancelStr = cancelStr.Substring(1, cancelStr.Length - 2);
			}

			// An unrecognised cancel name falls back to AllTypeCancel, the same as an omitted one.
			switch (cancelStr)
			{
				case "None":
					type = WaitScriptController.CancelType.None;
					break;
				case "ClickCancel":
					type = WaitScriptController.CancelType.ClickCancel;
					break;
				case "SkipCancel":
					type = WaitScriptController.CancelType.SkipCancel;
					break;
				case "CtrlCancel":
					type = WaitScriptController.CancelType.CtrlCancel;
					break;
				case "AllTypeCancel":
					type = WaitScriptController.CancelType.AllTypeCancel;
					break;
				default:
					type = WaitScriptController.CancelType.AllTypeCancel;
					break;
			}

			//スキップ中は時間を0にしクリックキャンセルタイプに設定
			if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Skip && type != WaitScriptController.CancelType.None)
			{
				sec = 0;
				type = WaitScriptController.CancelType.SkipCancel;
			}
			else if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Auto)
			{
				// Auto mode also sets scriptDelayFlag before starting the wait.
				scriptDelayFlag = true;
				GameManager.Instance.WrapperManager.WaitWrapper.Wait(sec, type);
			}
			else
			{
				GameManager.Instance.WrapperManager.WaitWrapper.Wait(sec, type);
			}
		}
		private void WaitSCR_ACT(int _nowViewLine)
		{
			bool b_clickOK = true;
			WaitScriptController.CancelType cancelType = WaitScriptController.CancelType.None;
		}

		/// <summary>
		/// Plays background music; by position the arguments are name, start time, volume and loop
		/// point, so "title",0,80 gives start 0, volume 80 and loop point 0.
		/// </summary>
		private void BGM_Play(int _nowViewLine)
		{
			labelLine = activescriptLine[_nowViewLine].Split(new char[] { splitLinefeedn[0] });
			labelLine = labelLine[0].Split(new char[] { splitLinefeedr[0] });
			string splitVariableStart = "(";
			string splitVariableKanma = ",";
			variableLine = labelLine[0].Split(splitVariableStart[0]);
			variableLine[1] = variableLine[1].Replace(")", string.Empty);
			variableLine = variableLine[1].Split(splitVariableKanma[0]);
			string name = variableLine[0];
			string start = "0";
			string volume = "100";
			string loopPoint = "0";

			string regName = string.Empty;
			int startInt = 0;
			int volumeInt = 100;
			int loopPointInt = 0;

			int variableSum = 1;
			int variablesInt = 0;
			// The count is taken before SubstitutionVariable runs, and a numeric argument that
			// fails TryParse keeps its default (start 0, volume 100, loop point 0). With five or
			// more arguments only the name is used.
			variableSum = variableLine.Length;
			SubstitutionVariable();
			switch (variableSum)
			{
				case 1:
					regName = name;
					break;
				case 2:
					regName = name;
					if (int.TryParse(variableLine[1], out variablesInt))
					{
						startInt = variablesInt;
					}
					break;
				case 3:
					regName = name;
					if (int.TryParse(variableLine[1], out variablesInt))
					{
						startInt = variablesInt;
					}
					if (int.TryParse(variableLine[2], out variablesInt))
					{
						volumeInt = variablesInt;
					}
					break;
				case 4:
					regName = name;
					if (int.TryParse(variableLine[1], out variablesInt))
					{
						startInt = variablesInt;
					}
					if (int.TryParse(variableLine[2], out variablesInt))
					{
						volumeInt = variablesInt;
					}
					if (int.TryParse(variableLine[3], out variablesInt))
					{
						loopPointInt = variablesInt;
					}
					break;
				default:
					regName = name;
					break;
			}


			// The name must be quoted: its first and last characters are dropped unconditionally,
			// so a name shorter than two characters throws.
			regName = regName.Substring(1, regName.Length - 2);

			var manages = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager;
			// The name becomes the gallery reading id and is registered before playback; PlayBgm
			// then takes every value, including fade time and loop flag, from the stored BgmValue
			// rather than from the parsed locals.
			manages.GalleryMusicReading.SetReadingId(regName);

			var manage = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager;
			manage.SetBgmValue.RegisterBgmValue(regName, startInt, volumeInt, loopPointInt);
			var BgmValue = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.SetBgmValue.BgmValue;
			GameManager.Instance.WrapperManager.SoundDataWrapper.PlayBgm(BgmValue.SoundName, BgmValue.FadeTime, BgmValue.VolumeValue, BgmValue.StartTime, BgmValue.RegFileName, BgmValue.RegVolumeValue, BgmValue.LoopFlag, BgmValue.LoopStartTime);
		}

		/// <summary>
		/// Stops background music with an optional fade-out time as the first argument.
		/// </summary>
		private void BGM_Stop(int _nowViewLine)
		{
			labelLine = activescriptLine[_nowViewLine].Split(new char[] { splitLinefeedn[0] });
			labelLine = labelLine[0].Split(new char[] { splitLinefeedr[0] });
			string splitVariableStart = "(";
			string splitVariableEnd = ")";
			string splitVariableKanma = ",";
			variableLine = labelLine[0].Split(splitVariableStart[0]);
			variableLine[1] = variableLine[1].Replace(")", string.Empty);
			variableLine = variableLine[1].Split(splitVariableKanma[0]);
			// The fade-out is 0 when the argument is missing or not numeric.
			int fadeOut = 0;

			int variablesInt = 0;
			int variableSum = 1;
			variableSum = variableLine.Length;
			SubstitutionVariable();
			if (int.TryParse(variableLine[0], out variablesInt))
			{
				fadeOut = variablesInt;
			}
			var manage = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager;
			// The stored BGM value is cleared first, whichever of the two stop paths runs below.
			manage.SetBgmValue.ClearBgmValue();
			//つづきからスキップしてBGMを流しっぱなしにするのを対応
			if (StatusManager.messageTextMode==StatusManager.MessageTextMode.Skip)
			{
				CaltaDex.UI.AudioManager.Instance.ForcedStopBGM();
			}
			else
			{
				// Outside skip mode the music is stopped through the sound wrapper with the parsed
				// fade-out.
				GameManager.Instance.WrapperManager.SoundDataWrapper.StopBgm(fadeOut);
			}
		}

		/// <summary>
		/// Pauses or resumes background music through the sound wrapper only; unlike the other BGM
		/// commands nothing is recorded in the command manager.
		/// </summary>
		private void BGM_Pause(int _nowViewLine)
		{
			labelLine = activescriptLine[_nowViewLine].Split(new char[] { splitLinefeedn[0] });
			labelLine = labelLine[0].Split(new char[] { splitLinefeedr[0] });
			string splitVariableStart = "(";
			string splitVariableKanma = ",";
			variableLine = labelLine[0].Split(splitVariableStart[0]);
			variableLine[1] = variableLine[1].Replace(")", string.Empty);
			variableLine = variableLine[1].Split(splitVariableKanma[0]);
			// The first argument "1" sets playStopFlag true, while "0" or any other text leaves it
			// false. The optional second argument is the fade time, 0 when not numeric; three or
			// more arguments keep both defaults.
			bool playStopFlag = false;
			int outTme = 0;

			int variableSum = 1;
			int variablesInt = 0;
			variableSum = variableLine.Length;
			SubstitutionVariable();
			switch (variableSum)
			{
				case 1:
					if (variableLine[0] == "0")
					{
						playStopFlag = false;
					}
					else if (variableLine[0] == "1")
					{
						playStopFlag = true;
					}
					break;
				case 2:
					if (variableLine[0] == "0")
					{
						playStopFlag = false;
					}
					else if (variableLine[0] == "1")
					{
						playStopFlag = true;
					}
					if (int.TryParse(variableLine[1], out variablesInt))
					{
						outTme = variablesInt;
					}
					else
					{
						outTme = 0;
					}
					break;
				default:
					break;
			}
			GameManager.Instance.WrapperManager.SoundDataWrapper.PauseBgm(playStopFlag, outTme);
		}

		/// <summary>
		/// Changes background music volume with an optional fade time.
		/// </summary>
		private void BGM_Volume(int _nowViewLine)
		{
			labelLine = activescriptLine[_nowViewLine].Split(new char[] { splitLinefeedn[0] });
			labelLine = labelLine[0].Split(new char[] { splitLinefeedr[0] });
			string splitVariableStart = "(";
			string splitVariableKanma = ",";
			variableLine = labelLine[0].Split(splitVariableStart[0]);
			variableLine[1] = variableLine[1].Replace(")", string.Empty);
			variableLine = variableLine[1].Split(splitVariableKanma[0]);
			int volume = 100;
			int fadeVolumeTme = 0;

			int variableSum = 1;
			int variablesInt = 0;
			variableSum = variableLine.Length;
			SubstitutionVariable();
			switch (variableSum)
			{
				case 1:
					if (int.TryParse(variableLine[0], out variablesInt))
					{
						volume = variablesInt;
					}
					break;
				case 2:
					if (int.TryParse(variableLine[0], out variablesInt))
					{
						volume = variablesInt;
					}
					if (int.TryParse(variableLine[1], out variablesInt))
					{
						fadeVolumeTme = variablesInt;
					}
					break;
				default:
					break;
			}
			// The volume is stored with the BGM value as well as applied; with three or more
			// arguments both keep their defaults of 100 and 0.
			var manage = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager;
			manage.SetBgmValue.SetVolumeBgmValue(volume, fadeVolumeTme);
			GameManager.Instance.WrapperManager.SoundDataWrapper.SetVolumeBgm(volume, fadeVolumeTme);

		}

		/// <summary>
		/// Plays a sound effect on a channel, storing its values per channel before playback.
		/// </summary>
		private void SE_Play(int _nowViewLine)
		{
			labelLine = activescriptLine[_nowViewLine].Split(new char[] { splitLinefeedn[0] });
			labelLine = labelLine[0].Split(new char[] { splitLinefeedr[0] });
			string splitVariableStart = "(";
			string splitVariableKanma = ",";
			variableLine = labelLine[0].Split(splitVariableStart[0]);
			variableLine[1] = variableLine[1].Replace(")", string.Empty);
			variableLine = variableLine[1].Split(splitVariableKanma[0]);

			// Argument layouts by count: 2 is channel and name; 3 adds repeat; 4 adds volume; 5 is
			// channel, name, repeat, fade time, start time with no volume; 6 is channel, name,
			// repeat, volume, fade time, start time. Seven or more keep only channel and name, and
			// a single argument throws on variableLine[1].
			int channel = 0;
			string name = string.Empty;
			int repeat = 1;
			int volume = 100;
			int fadeTime = 0;
			int startTime = 0;

			int variableSum = 1;
			int variablesInt = 0;
			variableSum = variableLine.Length;
			SubstitutionVariable();
			switch (variableSum)
			{
				case 2:
					if (int.TryParse(variableLine[0], out variablesInt))
					{
						channel = variablesInt;
					}
					name = variableLine[1];
					break;
				case 3:
					if (int.TryParse(variableLine[0], out variablesInt))
					{
						channel = variablesInt;
					}
					name = variableLine[1];
					if (int.TryParse(variableLine[2], out variablesInt))
					{
						repeat = variablesInt;
					}
					break;
				case 4:
					if (int.TryParse(variableLine[0], out variablesInt))
					{
						channel = variablesInt;
					}
					name = variableLine[1];
					if (int.TryParse(variableLine[2], out variablesInt))
					{
						repeat = variablesInt;
					}
					if (int.TryParse(variableLine[3], out variablesInt))
					{
						volume = variablesInt;
					}
					break;
				case 5:
					if (int.TryParse(variableLine[0], out variablesInt))
					{
						channel = variablesInt;
					}
					else
					{
						channel = 0;
					}
					name = variableLine[1];
					if (int.TryParse(variableLine[2], out variablesInt))
					{
						repeat = variablesInt;
					}
					else
					{
						repeat = 1;
					}
					if (int.TryParse(variableLine[3], out variablesInt))
					{
						fadeTime = variablesInt;
					}
					else
					{
						fadeTime = 0;
					}
					if (int.TryParse(variableLine[4], out variablesInt))
					{
						startTime = variablesInt;
					}
					else
					{
						startTime = 0;
					}
					break;
				case 6:
					if (int.TryParse(variableLine[0], out variablesInt))
					{
						channel = variablesInt;
					}
					name = variableLine[1];
					if (int.TryParse(variableLine[2], out variablesInt))
					{
						repeat = variablesInt;
					}
					if (int.TryParse(variableLine[3], out variablesInt))
					{
						volume = variablesInt;
					}
					if (int.TryParse(variableLine[4], out variablesInt))
					{
						fadeTime = variablesInt;
					}
					if (int.TryParse(variableLine[5], out variablesInt))
					{
						startTime = variablesInt;
					}
					break;
				default:
					if (int.TryParse(variableLine[0], out variablesInt))
					{
						channel = variablesInt;
					}
					name = variableLine[1];
					break;
			}

			//SEデータにより再生　チャンネル、SE名、リピートFlag、音量

			name = name.Substring(1, name.Length - 2);
			//SEデータ保存
			var manage = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager;
			// Volume is not passed when registering; a volume given as an argument (4 and 6
			// arguments) replaces the registered one. Playback takes every value from the record.
			manage.SetSeValue.RegisterSeValue(channel, name, repeat, fadeTime, startTime);
			//SE再生
			var seValue = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.SetSeValue.GetSeValue(channel);
			if (variableSum == 4 || variableSum == 6)
			{
				seValue.VolumeValue = volume;
			}
			// Playback reads channel, name, repeat, fade, start time and the registered file and
			// volume from the stored record for the channel.
			GameManager.Instance.WrapperManager.SoundDataWrapper.PlaySe(seValue.PlayChannel, seValue.SoundName, seValue.RepeatFlag, seValue.VolumeValue, seValue.FadeTime, seValue.StartTime, seValue.RegFileName, seValue.RegVolumeValue);
			//リピートがfalseであれば値を削除する
			if (seValue.RepeatFlag != 0)
			{
				GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.SetSeValue.RemoveSeValue(seValue.PlayChannel);
			}
		}

		/// <summary>
		/// Stops sound effects on one channel or, with channel 0, on all of them.
		/// </summary>
		private void SE_Stop(int _nowViewLine)
		{
			labelLine = activescriptLine[_nowViewLine].Split(new char[] { splitLinefeedn[0] });
			labelLine = labelLine[0].Split(new char[] { splitLinefeedr[0] });
			string splitVariableStart = "(";
			string splitVariableKanma = ",";
			variableLine = labelLine[0].Split(splitVariableStart[0]);
			variableLine[1] = variableLine[1].Replace(")", string.Empty);
			variableLine = variableLine[1].Split(splitVariableKanma[0]);
			// Arguments are channel and fade time. One argument keeps fade 0, while a second
			// argument that is not numeric gives 300; with three or more arguments no case matches
			// and channel stays 0.
			int channel = 0;
			int fadeTime = 0;

			int variableSum = 1;
			int variablesInt = 0;
			variableSum = variableLine.Length;
			SubstitutionVariable();
			switch (variableSum)
			{
				case 1:
					if (int.TryParse(variableLine[0], out variablesInt))
					{
						channel = variablesInt;
					}
					break;
				case 2:
					if (int.TryParse(variableLine[0], out variablesInt))
					{
						channel = variablesInt;
					}
					if (int.TryParse(variableLine[1], out variablesInt))
					{
						fadeTime = variablesInt;
					}
					else
					{
						fadeTime = 300;
					}
					break;
			}

			//SEデータを削除する
			var manage = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager;
			// Channel 0 clears every stored SE value instead of a single channel's.
			if (channel == 0)
			{
				manage.SetSeValue.ClearSeValue();
			}
			else
			{
				manage.SetSeValue.RemoveSeValue(channel);
			}

			// Skip mode stops without fading.
			if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Skip)
			{
				fadeTime = 0;
			}
			//SE停止
			GameManager.Instance.WrapperManager.SoundDataWrapper.StopSe(channel, fadeTime);
			GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.SetSeValue.RemoveSeValue(channel);
		}

		/// <summary>
		/// Changes the volume of one SE channel with an optional fade time.
		/// </summary>
		private void SE_Volume(int _nowViewLine)
		{
			labelLine = activescriptLine[_nowViewLine].Split(new char[] { splitLinefeedn[0] });
			labelLine = labelLine[0].Split(new char[] { splitLinefeedr[0] });
			string splitVariableStart = "(";
			string splitVariableKanma = ",";
			variableLine = labelLine[0].Split(splitVariableStart[0]);
			variableLine[1] = variableLine[1].Replace(")", string.Empty);
			variableLine = variableLine[1].Split(splitVariableKanma[0]);
			// Arguments are channel, volume and fade time, defaulting to 0, 100 and 0; four or
			// more arguments keep only the channel.
			int channel = 0;
			int volume = 100;
			int fadeTime = 0;

			int variableSum = 1;
			int variablesInt = 0;
			variableSum = variableLine.Length;
			SubstitutionVariable();
			switch (variableSum)
			{
				case 1:
					if (int.TryParse(variableLine[0], out variablesInt))
					{
						channel = variablesInt;
					}
					break;
				case 2:
					if (int.TryParse(variableLine[0], out variablesInt))
					{
						channel = variablesInt;
					}
					if (int.TryParse(variableLine[1], out variablesInt))
					{
						volume = variablesInt;
					}
					break;
				case 3:
					if (int.TryParse(variableLine[0], out variablesInt))
					{
						channel = variablesInt;
					}
					if (int.TryParse(variableLine[1], out variablesInt))
					{
						volume = variablesInt;
					}
					if (int.TryParse(variableLine[2], out variablesInt))
					{
						fadeTime = variablesInt;
					}
					break;
				default:
					if (int.TryParse(variableLine[0], out variablesInt))
					{
						channel = variablesInt;
					}
					break;
			}
			var manage = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager;
			// The channel volume goes into a separate SetSeVolumeValue record before it is
			// applied.
			manage.SetSeVolumeValue.RegisterSeVolumeValue(channel, volume, fadeTime);
			GameManager.Instance.WrapperManager.SoundDataWrapper.SetVolumeSe(channel, volume, fadeTime);
		}

		/// <summary>
		/// Starts a wait tied to sound effects, using a time and a cancel type.
		/// </summary>
		private void SE_Wait(int _nowViewLine)
		{
			labelLine = activescriptLine[_nowViewLine].Split(new char[] { splitLinefeedn[0] });
			labelLine = labelLine[0].Split(new char[] { splitLinefeedr[0] });
			string splitVariableStart = "(";
			string splitVariableKanma = ",";
			variableLine = labelLine[0].Split(splitVariableStart[0]);
			variableLine[1] = variableLine[1].Replace(")", string.Empty);
			variableLine = variableLine[1].Split(splitVariableKanma[0]);
			// Arguments are time and cancel type; the type is read only when exactly two arguments
			// are given, and time stays 0 when not numeric.
			string type = "AllTypeCancel";
			int time = 0;
			WaitScriptController.CancelType cancelType;
			int variableSum = 1;
			int variablesInt = 0;
			variableSum = variableLine.Length;
			SubstitutionVariable();
			if (int.TryParse(variableLine[0], out variablesInt))
			{
				time = variablesInt;
			}
			if (variableLine.Length == 2)
			{
				type = variableLine[1];
			}
			// An unrecognised or omitted name gives AllTypeCancel.
			switch (type)
			{
				case "None":
					cancelType = WaitScriptController.CancelType.None;
					break;
				case "ClickCancel":
					cancelType = WaitScriptController.CancelType.ClickCancel;
					break;
				case "SkipCancel":
					cancelType = WaitScriptController.CancelType.SkipCancel;
					break;
				case "CtrlCancel":
					cancelType = WaitScriptController.CancelType.CtrlCancel;
					break;
				case "AllTypeCancel":
					cancelType = WaitScriptController.CancelType.AllTypeCancel;
					break;
				default:
					cancelType = WaitScriptController.CancelType.AllTypeCancel;
					break;
			}
			GameManager.Instance.WrapperManager.SoundDataWrapper.SetWaitSe(time, cancelType);
		}

		/// <summary>
		/// Routes all sound effects through a named mixer bus, or resets them when no bus is given.
		/// </summary>
		private void SE_Effect(int _nowViewLine)
		{
			labelLine = activescriptLine[_nowViewLine].Split(new char[] { splitLinefeedn[0] });
			labelLine = labelLine[0].Split(new char[] { splitLinefeedr[0] });
			string splitVariableStart = "(";
			string splitVariableKanma = ",";
			variableLine = labelLine[0].Split(splitVariableStart[0]);
			variableLine[1] = variableLine[1].Replace(")", string.Empty);
			variableLine = variableLine[1].Split(splitVariableKanma[0]);
			// An empty first argument leaves the bus as "NONE"; otherwise the bus is the argument
			// minus its first and last characters, so a quoted "NONE" also reaches the clearing
			// branch.
			string bus = "NONE";
			int variableSum = 1;
			variableSum = variableLine.Length;
			//変数の可能性があるので
			SubstitutionVariable();
			if (variableLine[0] != string.Empty)
			{
				bus = variableLine[0];
				bus = bus.Substring(1, bus.Length - 2);
			}
			//Bus名が無い場合はエフェクト削除
			var manage = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager;
			// Clearing removes the stored effect and routes all SE to the "SoundEffect" mixer
			// group; any other bus is recorded and every SE is routed to it.
			if (bus == "NONE")
			{
				manage.SeEffectValue.ClearSeEffectValue();
				CaltaDex.UI.AudioManager.Instance.SetMixerAllSE("SoundEffect");
			}
			else
			{
				manage.SeEffectValue.RegisterSeEffectValue(bus, string.Empty);
				CaltaDex.UI.AudioManager.Instance.SetMixerAllSE(bus);
			}
		}

		/// <summary>
		/// Plays an ambient sound, recording its values before playback.
		/// </summary>
		private void ENV_Play(int _nowViewLine)
		{
			labelLine = activescriptLine[_nowViewLine].Split(new char[] { splitLinefeedn[0] });
			labelLine = labelLine[0].Split(new char[] { splitLinefeedr[0] });
			string splitVariableStart = "(";
			string splitVariableKanma = ",";
			variableLine = labelLine[0].Split(splitVariableStart[0]);
			variableLine[1] = variableLine[1].Replace(")", string.Empty);
			variableLine = variableLine[1].Split(splitVariableKanma[0]);
			// Arguments are name, repeat, volume and fade time, defaulting to empty, 0, 100 and 0;
			// five or more arguments keep only the name.
			string readingStr = string.Empty;
			int repeatInt = 0;
			int volumeInt = 100;
			int fadeInt = 0;

			int variableSum = 1;
			int variablesInt = 0;
			variableSum = variableLine.Length;
			SubstitutionVariable();
			switch (variableSum)
			{
				case 1:
					readingStr = variableLine[0];
					break;
				case 2:
					readingStr = variableLine[0];
					if (int.TryParse(variableLine[1], out variablesInt))
					{
						repeatInt = variablesInt;
					}
					break;
				case 3:
					readingStr = variableLine[0];
					if (int.TryParse(variableLine[1], out variablesInt))
					{
						repeatInt = variablesInt;
					}
					if (int.TryParse(variableLine[2], out variablesInt))
					{
						volumeInt = variablesInt;
					}
					break;
				case 4:
					readingStr = variableLine[0];
					if (int.TryParse(variableLine[1], out variablesInt))
					{
						repeatInt = variablesInt;
					}
					if (int.TryParse(variableLine[2], out variablesInt))
					{
						volumeInt = variablesInt;
					}
					if (int.TryParse(variableLine[3], out variablesInt))
					{
						fadeInt = variablesInt;
					}
					break;
				default:
					readingStr = variableLine[0];
					break;
			}

			// Quotes are stripped only when present, so an unquoted name is passed on unchanged.
			if (readingStr != string.Empty && readingStr.Contains("\""))
			{
				readingStr = readingStr.Substring(1, readingStr.Length - 2);
			}

			var manage = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager;
			// The repeat value is only stored in the record; PlayAmbSe receives the name, volume
			// and fade time.
			manage.EnvValue.RegisierEnvValue(readingStr, volumeInt, repeatInt, fadeInt);
			GameManager.Instance.WrapperManager.SoundDataWrapper.PlayAmbSe(readingStr, volumeInt, fadeInt);

		}
	}
}
