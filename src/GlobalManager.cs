/*
 * Builds lookup tables by scanning every script source: packed entries decrypted from scripts.bin
 * at the offsets listed in scripts.idx when that bin exists, otherwise the .snr files in the
 * streaming scripts folder. Each file's lines go to one of two scan routines, which record labels
 * against the file that defines them, macro names against their line index, and variable
 * declarations with their defaults. Declarations land both in typed tables and in three string
 * stores (permanent, in-game, local) that other code reads and updates through the public methods.
 * startUpFlag lets only the first scan register EXTERN PERMAN lines, so later rescans leave the
 * permanent store as it is. Only UpdatePerman writes a save file, as key=value lines.
 */
using CaltaDex.System;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public class GlobalManager : SingletonMonoBehaviour<GlobalManager>
{
	/// <summary>
	/// Integer defaults of EXTERN variables keyed by name; non-integer defaults go to
	/// VariableGlobalreplace instead.
	/// </summary>
	private Dictionary<string, int> VariableGlobal = new Dictionary<string, int>();

	private Dictionary<string, string> VariableGlobalreplace = new Dictionary<string, string>();

	private Dictionary<string, int> VariableAssociative = new Dictionary<string, int>();

	/// <summary>
	/// Label name to defining file; the first file scanned that declares a non-@ label keeps it.
	/// Created in Start, so it is null until Start has run.
	/// </summary>
	private Dictionary<string, string> GlobalLabel;

	/// <summary>
	/// Labels starting with "@" mapped to a file; each later declaration overwrites, so the last
	/// scanned file wins.
	/// </summary>
	private Dictionary<string, string> LocalLabel;

	private Dictionary<string, string> VariableALLLocal = new Dictionary<string, string>();

	/// <summary>
	/// Macro name to the 0-based index of its \MACRO line inside the file being scanned at the
	/// time; the file itself is not stored.
	/// </summary>
	private Dictionary<string, int> MacroDictionary = new Dictionary<string, int>();

	/// <summary>
	/// File currently being scanned, copied into label entries: a bare file name for packed scripts
	/// but a full path for .snr files.
	/// </summary>
	public string nowReadFileName = string.Empty;

	/// <summary>
	/// Lines of the file being scanned, split on '\n' only, so each may still end in '\r'; the
	/// handlers cut at '\r' before tokenizing.
	/// </summary>
	public string[] scriptLine;

	public string[] variableLine;

	public string[] labelLine;

	private string splitLinefeedn = "\n";

	private string splitLinefeedr = "\r";

	private string splitPreParenthesis = "[";

	/// <summary>
	/// Scanned scripts in scan order: bare names in index order from the pack, or full paths sorted
	/// by name from the folder.
	/// </summary>
	public string[] scrFiles;

	private string splitHalfSpace = " ";

	/// <summary>
	/// Array name to the size table filled by CreateGlobalArray.
	/// </summary>
	public Dictionary<string, Dictionary<string, string>> AssociateNameKey = new Dictionary<string, Dictionary<string, string>>();

	public Dictionary<string, string> AssociateNameNum = new Dictionary<string, string>();

	/// <summary>
	/// False until the first full scan ends; while false, startUpGetGlobalLabel (which also
	/// registers EXTERN PERMAN) is used instead of getGlobalLabel.
	/// </summary>
	private bool startUpFlag;

	[SerializeField]
	private Dictionary<string, string> saveLocalVariable;

	/// <summary>
	/// Name-to-string stores; an array's entry is "[" followed by its size, e.g. "[8".
	/// </summary>
	private Dictionary<string, string> savePermans;

	private Dictionary<string, string> saveIngames;

	[SerializeField]
	private string SaveFileNamePe = "PermanVal";

	[SerializeField]
	private string SaveFileNameIn = "IngameVal";

	[SerializeField]
	private string SaveFileExtension = "sav";

	[SerializeField]
	private string SaveFilePath = "/scripts/";

	/// <summary>
	/// Setup runs only while saveIngames is unset; if it already exists nothing below runs, not
	/// even DontDestroyOnLoad. The stores and label tables must be created before the scan, because
	/// the scan writes into them.
	/// </summary>
	private void Start()
	{
		if (saveIngames != null)
		{
			return;
		}
		savePermans = new Dictionary<string, string>();
		saveIngames = new Dictionary<string, string>();
		GlobalLabel = new Dictionary<string, string>();
		LocalLabel = new Dictionary<string, string>();
		saveLocalVariable = new Dictionary<string, string>();
		if (CheckScriptBinFile())
		{
			GetScriptFile();
		}
		else
		{
			ReadFile();
		}
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	/// <summary>
	/// Resets the in-game and local stores and the integer globals, then rescans; with startUpFlag
	/// already set the rescan refills in-game and local defaults, leaves permanent values alone and
	/// keeps labels already in GlobalLabel. VariableGlobalreplace is not cleared.
	/// </summary>
	public void ClearAllVariable()
	{
		saveIngames = new Dictionary<string, string>();
		saveLocalVariable = new Dictionary<string, string>();
		VariableGlobal = new Dictionary<string, int>();
		VariableALLLocal = new Dictionary<string, string>();
		if (CheckScriptBinFile())
		{
			GetScriptFile();
		}
		else
		{
			ReadFile();
		}
	}

	/// <summary>
	/// GlobalLabel is emptied first because createLabel never replaces an existing global label, so
	/// only then does the rescan record them afresh. The rescan also sets declared in-game and
	/// local names back to their defaults.
	/// </summary>
	public void ClearGlobal()
	{
		GlobalLabel.Clear();
		if (CheckScriptBinFile())
		{
			GetScriptFile();
		}
		else
		{
			ReadFile();
		}
	}

	private void GetScriptFile()
	{
		DataEncrypt dataEncrypt = new DataEncrypt();
		List<PackInfo> indxList = new List<PackInfo>();
		string path = UnityEngine.Application.streamingAssetsPath + "/scripts.idx";
		// Without scripts.idx the index list stays empty, so no entry is scanned and scrFiles ends
		// up as an empty array.
		if (File.Exists(path))
		{
			dataEncrypt.DecryptPackInfo(path, out indxList);
		}
		string text = UnityEngine.Application.streamingAssetsPath + "/scripts.bin";
		string text2 = "/";
		List<string> list = new List<string>();
		string str;
		foreach (PackInfo item in indxList)
		{
			// Each PackInfo gives an offset and length into scripts.bin; that slice is decrypted
			// into one script's text.
			dataEncrypt.DecryptBinFile(text, item.index, item.size, out str);
			scriptLine = str.Split(splitLinefeedn[0]);
			// Only the part after the last '/' is kept, e.g. "a/b/main.snr" becomes "main.snr".
			string[] array = item.fileName.Split(text2[0]);
			nowReadFileName = array[array.Length - 1];
			list.Add(nowReadFileName);
			if (!startUpFlag)
			{
				startUpGetGlobalLabel();
			}
			else
			{
				getGlobalLabel();
			}
		}
		// The flag is set only after every entry has been scanned, so each file of the first pass
		// registers EXTERN PERMAN lines.
		if (!startUpFlag)
		{
			startUpFlag = true;
		}
		scrFiles = list.ToArray();
	}

	private bool CheckScriptBinFile()
	{
		string path = UnityEngine.Application.streamingAssetsPath + "/scripts.bin";
		return File.Exists(path);
	}

	private void ReadFile()
	{
		// GetFiles with a pattern reads only files directly in the folder, not subfolders.
		scrFiles = Directory.GetFiles(UnityEngine.Application.streamingAssetsPath + "/scripts/", "*.snr");
		// In name order, as Windows lists them, so the same file keeps a label that two files hold.
		Array.Sort(scrFiles, StringComparer.OrdinalIgnoreCase);
		string text = string.Empty;
		string[] array = scrFiles;
		foreach (string text2 in array)
		{
			FileInfo fileInfo = new FileInfo(text2);
			// An exception while opening or scanning one file ends work on that file only; the
			// loop goes on to the next, and whatever that file had already registered stays.
			try
			{
				using (StreamReader streamReader = new StreamReader(fileInfo.OpenRead(), System.Text.Encoding.UTF8))
				{
					// ReadToEnd consumes the whole stream, so the body runs once per file; an
					// empty file gives Peek -1 and is not scanned.
					while (streamReader.Peek() > -1)
					{
						text = streamReader.ReadToEnd();
						scriptLine = text.Split(splitLinefeedn[0]);
						nowReadFileName = text2;
						if (!startUpFlag)
						{
							startUpGetGlobalLabel();
						}
						else
						{
							getGlobalLabel();
						}
					}
				}
			}
			catch (Exception)
			{
				text += SetDefaultText();
			}
		}
		if (!startUpFlag)
		{
			startUpFlag = true;
		}
	}

	private string SetDefaultText()
	{
		return "no script\n";
	}

	/// <summary>
	/// Tokens come from the text before any '\r', split on single spaces: "EXTERN INGAME score = 5"
	/// gives [EXTERN, INGAME, score, =, 5], so the name is token 2 and the default token 4; token 3
	/// is not read. Two spaces in a row yield an empty token and shift these positions. _setExtern
	/// 0 copies the default into the permanent store, 1 into the in-game store, any other value
	/// into neither.
	/// </summary>
	private void CreateGlobalVariable(string _word, int _setExtern)
	{
		labelLine = _word.Split(splitLinefeedr[0]);
		variableLine = labelLine[0].Split(splitHalfSpace[0]);
		string text = variableLine[2].ToString();
		Debug.Log("VariableAdd" + text);
		string text2;
		// A last token ending in "]" marks an array declaration, handled wholly by
		// CreateGlobalArray.
		if (variableLine[variableLine.Length - 1].EndsWith("]"))
		{
			CreateGlobalArray(_word, _setExtern);
		}
		else if (variableLine.Length > 4)
		{
			text2 = variableLine[4].ToString();
			int value2;
			// An integer default such as 5 goes to VariableGlobal; anything else, e.g. "abc", is
			// kept as text in VariableGlobalreplace. Both reach the store as strings.
			bool flag = int.TryParse(text2, out value2);
			if (flag)
			{
				VariableGlobal[text] = value2;
				if (_setExtern == 0)
				{
					StartupUpdatePerman(text, string.Empty + VariableGlobal[text]);
				}
				if (_setExtern == 1)
				{
					UpdateIngame(text, string.Empty + VariableGlobal[text]);
				}
			}
			else
			{
				VariableGlobalreplace[text] = text2.ToString();
				if (_setExtern == 0)
				{
					StartupUpdatePerman(text, string.Empty + VariableGlobalreplace[text]);
				}
				if (_setExtern == 1)
				{
					UpdateIngame(text, string.Empty + VariableGlobalreplace[text]);
				}
			}
		}
		else
		{
			// With fewer than five tokens, e.g. "EXTERN INGAME score", the default is 0.
			VariableGlobal[text] = 0;
			if (_setExtern == 0)
			{
				StartupUpdatePerman(text, string.Empty + VariableGlobal[text]);
			}
			if (_setExtern == 1)
			{
				UpdateIngame(text, string.Empty + VariableGlobal[text]);
			}
		}
	}

	/// <summary>
	/// Same tokenizing as CreateGlobalVariable, one position earlier: "LOCAL count = 3" gives the
	/// name from token 1 and the default from token 3, stored as the string "3" in VariableALLLocal
	/// and the local store. Without a default the value is "0"; a last token ending in "]" records
	/// nothing.
	/// </summary>
	private void CreateALLLocalVariable(string _word)
	{
		string text = _word;
		labelLine = text.Split(splitLinefeedr[0]);
		variableLine = labelLine[0].Split(splitHalfSpace[0]);
		string text2 = variableLine[1].ToString();
		if (variableLine[variableLine.Length - 1].EndsWith("]"))
		{
		}
		else if (variableLine.Length > 3)
		{
			string text3 = variableLine[3].ToString();
			int result;
			bool flag = int.TryParse(text3, out result);
			if (flag)
			{
				VariableALLLocal[text2] = result.ToString();
				UpdateLocalV(text2, string.Empty + VariableALLLocal[text2]);
			}
			else
			{
				VariableALLLocal[text2] = text3.ToString();
				UpdateLocalV(text2, string.Empty + VariableALLLocal[text2]);
			}
		}
		else
		{
			VariableALLLocal[text2] = "0";
			UpdateLocalV(text2, string.Empty + VariableALLLocal[text2]);
		}
	}

	/// <summary>
	/// Reads the last token, e.g. "flags[8]": the name is the text before the first '[' ("flags")
	/// and the size is the characters after the last '[' up to but not including the final
	/// character ("8"). A size that is not an integer records nothing.
	/// </summary>
	private void CreateGlobalArray(string _word, int _setExtern)
	{
		string text = _word;
		labelLine = text.Split(splitLinefeedr[0]);
		variableLine = labelLine[0].Split(splitHalfSpace[0]);
		string[] array = variableLine[variableLine.Length - 1].Split(splitPreParenthesis[0]);
		int num = variableLine[variableLine.Length - 1].LastIndexOf('[');
		char[] array2 = variableLine[variableLine.Length - 1].ToCharArray();
		string text2 = string.Empty;
		for (int i = num + 1; variableLine[variableLine.Length - 1].Length - 1 > i; i++)
		{
			text2 += array2[i];
		}
		int value;
		string text3 = array[0];
		if (int.TryParse(text2, out value))
		{
			string text4 = string.Empty + text3;
			// An already present name is overwritten. Every AssociateNameKey entry
			// refers to the same AssociateNameNum dictionary.
			AssociateNameNum[text4] = value.ToString();
			if (_setExtern == 0)
			{
				// Like scalar defaults, this goes through StartupUpdatePerman, which does not
				// write the save file.
				StartupUpdatePerman(text4, "[" + value.ToString());
			}
			if (_setExtern == 1)
			{
				UpdateIngame(text4, "[" + value.ToString());
			}
			AssociateNameKey[text3] = AssociateNameNum;
		}
	}

	/// <summary>
	/// Rescan handler: the same as startUpGetGlobalLabel except that EXTERN PERMAN lines are
	/// ignored. Prefixes must start the line, so indented lines are not recognized, and any line
	/// starting with "LOCAL" counts as a local declaration.
	/// </summary>
	private void getGlobalLabel()
	{
		for (int i = 0; i < scriptLine.Length; i++)
		{
			string text = scriptLine[i];
			if (text.StartsWith(":@"))
			{
				createLabel(text.ToString());
			}
			else if (text.StartsWith(":"))
			{
				createLabel(text.ToString());
			}
			else if (text.StartsWith("EXTERN INGAME"))
			{
				CreateGlobalVariable(text, 1);
			}
			else if (text.StartsWith("LOCAL"))
			{
				CreateALLLocalVariable(text);
			}
			else if (text.StartsWith("\\MACRO"))
			{
				SetMacro(text, i);
			}
		}
	}

	/// <summary>
	/// Checks run in this order and the first match wins for each line; i is passed to SetMacro as
	/// the line's 0-based index within the file.
	/// </summary>
	private void startUpGetGlobalLabel()
	{
		for (int i = 0; i < scriptLine.Length; i++)
		{
			string text = scriptLine[i];
			if (text.StartsWith(":@"))
			{
				createLabel(text.ToString());
			}
			else if (text.StartsWith(":"))
			{
				createLabel(text.ToString());
			}
			else if (text.StartsWith("EXTERN PERMAN"))
			{
				CreateGlobalVariable(text, 0);
			}
			else if (text.StartsWith("EXTERN INGAME"))
			{
				CreateGlobalVariable(text, 1);
			}
			else if (text.StartsWith("LOCAL"))
			{
				CreateALLLocalVariable(text);
			}
			else if (text.StartsWith("\\MACRO"))
			{
				SetMacro(text, i);
			}
		}
	}

	/// <summary>
	/// "\MACRO fade(time)" is cut at '(' and then at spaces, so token 1, "fade", becomes the key. A
	/// later definition of the same name, in any file, overwrites the stored index.
	/// </summary>
	private void SetMacro(string _word, int _nowViewLine)
	{
		int value = _nowViewLine;
		string separator = "(";
		variableLine = _word.Split(separator[0]);
		variableLine = variableLine[0].Split(splitHalfSpace[0]);
		string empty = string.Empty;
		empty = variableLine[1];
		MacroDictionary[empty] = value;
	}

	/// <summary>
	/// Returns the file that defines the label, or null when unknown; names are stored without the
	/// ':' prefix.
	/// </summary>
	public string returnGlobalLabel(string _key)
	{
		if (GlobalLabel.ContainsKey(_key))
		{
			return GlobalLabel[_key];
		}
		return null;
	}

	public bool CheckExistingLabel(string _key)
	{
		if (GlobalLabel.ContainsKey(_key))
		{
			return true;
		}
		foreach (string key in GlobalLabel.Keys)
		{
			if (key == _key)
			{
				return true;
			}
		}
		return false;
	}

	private void createGlobalLabel(string _word)
	{
		string[] array = _word.Split(splitLinefeedr[0]);
		string text = string.Empty;
		text = ((!array[0].StartsWith(":@")) ? array[0].Replace(":", string.Empty) : array[0].Replace(":", string.Empty));
		if (GlobalLabel.ContainsKey(text))
		{
			Debug.Log("登録済み");
		}
		else
		{
			GlobalLabel[text] = nowReadFileName;
		}
	}

	private void createLocalLabel(string _word)
	{
		string[] array = _word.Split(splitLinefeedr[0]);
		string text = string.Empty;
		text = ((!array[0].StartsWith(":@")) ? array[0].Replace(":", string.Empty) : array[0].Replace(":", string.Empty));
		LocalLabel[text] = nowReadFileName;
	}

	private void createLabel(string _word)
	{
		string[] array = _word.Split(splitLinefeedr[0]);
		string text = string.Empty;
		text = array[0].Replace(":", string.Empty);
		if (text.StartsWith("@"))
		{
			LocalLabel[text] = nowReadFileName;
		}
		else if (!GlobalLabel.ContainsKey(text))
		{
			GlobalLabel[text] = nowReadFileName;
		}
	}

	/// <summary>
	/// These accessors hand out the live dictionaries and array, so changes made by callers alter
	/// this manager's state directly.
	/// </summary>
	public Dictionary<string, string> GetAllPermans()
	{
		return savePermans;
	}

	public Dictionary<string, string> GetAllIngames()
	{
		return saveIngames;
	}

	public Dictionary<string, string> GetAllGlobalLabel()
	{
		return GlobalLabel;
	}

	public Dictionary<string, string> GetAllLocalLabel()
	{
		return LocalLabel;
	}

	public Dictionary<string, string> GetAllLocalVariable()
	{
		return saveLocalVariable;
	}

	public string[] GetAllScriptFile()
	{
		return scrFiles;
	}

	public Dictionary<string, int> GetAllMacro()
	{
		return MacroDictionary;
	}

	/// <summary>
	/// Returns null when the key is not in the store.
	/// </summary>
	public string GetPermanVal(string _key)
	{
		if (savePermans.ContainsKey(_key))
		{
			return savePermans[_key];
		}
		return null;
	}

	public string GetIngameVal(string _key)
	{
		if (saveIngames.ContainsKey(_key))
		{
			return saveIngames[_key];
		}
		return null;
	}

	/// <summary>
	/// The given dictionaries become the stores themselves, by reference, so later updates write
	/// into the caller's objects.
	/// </summary>
	public void ResetAllVariable(Dictionary<string, string> IngamesDic, Dictionary<string, string> LocalVariableDic)
	{
		saveIngames = IngamesDic;
		saveLocalVariable = LocalVariableDic;
	}

	/// <summary>
	/// Rewrites the whole permanent save file after every change, so each call costs one full file
	/// write.
	/// </summary>
	public void UpdatePerman(string _key, string _value)
	{
		if (savePermans.ContainsKey(_key))
		{
			savePermans[_key] = _value;
		}
		else
		{
			savePermans.Add(_key, _value);
		}
		WriteSavePermansFile();
	}

	/// <summary>
	/// Same store update as UpdatePerman without writing the file; scanning and ReadSavePermansFile
	/// use it so that loading does not write back.
	/// </summary>
	public void StartupUpdatePerman(string _key, string _value)
	{
		if (savePermans.ContainsKey(_key))
		{
			savePermans[_key] = _value;
		}
		else
		{
			savePermans.Add(_key, _value);
		}
	}

	/// <summary>
	/// Updates memory only; no file is written here.
	/// </summary>
	public void UpdateIngame(string _key, string _value)
	{
		if (saveIngames.ContainsKey(_key))
		{
			saveIngames[_key] = _value;
		}
		else
		{
			saveIngames.Add(_key, _value);
		}
	}

	public void UpdateLocalV(string _key, string _value)
	{
		if (saveLocalVariable.ContainsKey(_key))
		{
			saveLocalVariable[_key] = _value;
		}
		else
		{
			saveLocalVariable.Add(_key, _value);
		}
	}

	public bool CheckExistingPerman(string _key)
	{
		foreach (string key in savePermans.Keys)
		{
			if (key == _key)
			{
				return true;
			}
		}
		return false;
	}

	public bool CheckExistingIngame(string _key)
	{
		foreach (string key in saveIngames.Keys)
		{
			if (key == _key)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The permanent file sits directly under SaveUtility.SaveDataPath, while the in-game file goes
	/// under SaveFilePath. FileMode.Create truncates, so the file holds exactly the current store,
	/// one key=value line per entry; a write failure is only logged.
	/// </summary>
	private void WriteSavePermansFile()
	{
		string text = SaveUtility.SaveDataPath + "/" + SaveFileNamePe + "." + SaveFileExtension;
		if (!File.Exists(text))
		{
			CreateSavePermansFile();
		}
		FileInfo fileInfo = new FileInfo(text);
		try
		{
			using (StreamWriter streamWriter = new StreamWriter(fileInfo.Open(FileMode.Create, FileAccess.Write), System.Text.Encoding.UTF8))
			{
				foreach (KeyValuePair<string, string> savePerman in savePermans)
				{
					streamWriter.WriteLine(savePerman.Key + "=" + savePerman.Value);
				}
			}
		}
		catch (Exception)
		{
			Debug.LogError("failed: File Write");
		}
	}

	private void WriteSaveIngamesFile()
	{
		string text = SaveUtility.SaveDataPath + SaveFilePath + SaveFileNameIn + "." + SaveFileExtension;
		if (!File.Exists(text))
		{
			CreateSaveIngameFile();
		}
		FileInfo fileInfo = new FileInfo(text);
		try
		{
			using (StreamWriter streamWriter = new StreamWriter(fileInfo.Open(FileMode.Create, FileAccess.Write), System.Text.Encoding.UTF8))
			{
				foreach (KeyValuePair<string, string> saveIngame in saveIngames)
				{
					streamWriter.WriteLine(saveIngame.Key + "=" + saveIngame.Value);
				}
			}
		}
		catch (Exception)
		{
			Debug.LogError("failed: File Write");
		}
	}

	/// <summary>
	/// Each non-empty line is split at its first '=', so "name=a=b" gives key "name" and value
	/// "a=b". Entries overwrite defaults from the scan without rewriting the file. A missing file
	/// is first created empty and yields no entries; on an exception the entries already read stay.
	/// </summary>
	public void ReadSavePermansFile()
	{
		string text = SaveUtility.SaveDataPath + "/" + SaveFileNamePe + "." + SaveFileExtension;
		if (!File.Exists(text))
		{
			CreateSavePermansFile();
		}
		FileInfo fileInfo = new FileInfo(text);
		try
		{
			using (StreamReader streamReader = new StreamReader(fileInfo.OpenRead(), System.Text.Encoding.UTF8))
			{
				while (streamReader.Peek() > -1)
				{
					string text2 = streamReader.ReadLine();
					if (text2.Contains("\\r\\n"))
					{
						int num = text2.IndexOf('=');
						string key = VBStrings.Left(text2, num);
						string value = VBStrings.Right(text2, text2.Length - (num + 1));
						StartupUpdatePerman(key, value);
					}
					if (text2 != string.Empty)
					{
						int num2 = text2.IndexOf('=');
						string key2 = VBStrings.Left(text2, num2);
						string value2 = VBStrings.Right(text2, text2.Length - (num2 + 1));
						StartupUpdatePerman(key2, value2);
					}
				}
			}
		}
		catch (Exception)
		{
			Debug.LogError("failed: File Read");
		}
	}

	/// <summary>
	/// Same line format as the permanent file, but entries use Add, so each key must be absent from
	/// saveIngames; a key already present throws, and the catch ends the read at that line.
	/// </summary>
	private void ReadSaveIngameFile()
	{
		string text = SaveUtility.SaveDataPath + SaveFilePath + SaveFileNameIn + "." + SaveFileExtension;
		if (!File.Exists(text))
		{
			CreateSaveIngameFile();
		}
		FileInfo fileInfo = new FileInfo(text);
		try
		{
			using (StreamReader streamReader = new StreamReader(fileInfo.OpenRead(), System.Text.Encoding.UTF8))
			{
				while (streamReader.Peek() > -1)
				{
					string text2 = streamReader.ReadLine();
					if (text2 != string.Empty)
					{
						int num = text2.IndexOf('=');
						string key = VBStrings.Left(text2, num);
						string value = VBStrings.Right(text2, text2.Length - (num + 1));
						saveIngames.Add(key, value);
					}
				}
			}
		}
		catch (Exception)
		{
			Debug.LogError("failed: File Read");
		}
	}

	/// <summary>
	/// File.Create leaves an empty file, truncating one that exists.
	/// </summary>
	private void CreateSavePermansFile()
	{
		string text = SaveUtility.SaveDataPath + "/" + SaveFileNamePe + "." + SaveFileExtension;
		using (FileStream fileStream = File.Create(string.Empty + text))
		{
			fileStream?.Close();
		}
	}

	private void CreateSaveIngameFile()
	{
		string text = SaveUtility.SaveDataPath + SaveFilePath + SaveFileNameIn + "." + SaveFileExtension;
		using (FileStream fileStream = File.Create(string.Empty + text))
		{
			fileStream?.Close();
		}
	}
}
