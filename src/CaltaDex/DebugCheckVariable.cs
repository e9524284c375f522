/*
 * In debug mode, pressing F12 writes the global manager's in-game, permanent and local variables
 * to CheckDebugVariable.txt in the streaming assets folder. Each section begins with a header line
 * and lists one key,value pair per line.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace CaltaDex
{
	public class DebugCheckVariable : UIBaseObjectController
	{
		private void Update()
		{
			if (StatusManager.gameMode == StatusManager.GameMode.Debug && Input.GetKeyDown(KeyCode.F12))
			{
				WriteTextVariable();
			}
		}

		private void WriteTextVariable()
		{
			// The mode is checked again here, so no file is written outside debug mode even if
			// something other than Update calls this.
			if (StatusManager.gameMode == StatusManager.GameMode.Debug)
			{
				GlobalManager instance = SingletonMonoBehaviour<GlobalManager>.Instance;
				string text = Application.streamingAssetsPath + "/CheckDebugVariable.txt";
				FileInfo fileInfo = new FileInfo(text);
				// Any earlier dump is removed, so the file holds only this snapshot.
				if (((FileSystemInfo)fileInfo).Exists)
				{
					global::System.IO.File.Delete(text);
				}
				// The writer must be closed before the stream so buffered lines reach the file.
				FileStream fileStream = new FileStream(text, FileMode.Create, FileAccess.Write);
				StreamWriter streamWriter = new StreamWriter(fileStream);
				((TextWriter)streamWriter).WriteLine("*Ingame変数*");
				foreach (KeyValuePair<string, string> allIngame in instance.GetAllIngames())
				{
					((TextWriter)streamWriter).WriteLine("{0},{1}", allIngame.Key, allIngame.Value);
				}
				((TextWriter)streamWriter).WriteLine("*Permans変数*");
				foreach (KeyValuePair<string, string> allPerman in instance.GetAllPermans())
				{
					((TextWriter)streamWriter).WriteLine("{0},{1}", allPerman.Key, allPerman.Value);
				}
				((TextWriter)streamWriter).WriteLine("*Local変数*");
				foreach (KeyValuePair<string, string> item in instance.GetAllLocalVariable())
				{
					((TextWriter)streamWriter).WriteLine("{0},{1}", item.Key, item.Value);
				}
				((TextWriter)streamWriter).Close();
				((Stream)fileStream).Close();
			}
		}
	}
}
