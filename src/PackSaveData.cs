/*
 * Holds the parts of one save captured together: the command manager, variable data, a thumbnail
 * as bytes, a timestamp and the save list manager. Every property is set only by the constructor.
 */
using System;

public class PackSaveData
{
    public SetCommandManager CommandMgr { get; private set; }
    public SaveVariableData saveVariableData { get; private set; }
    public byte[] SavePanelThumbnail { get; private set; }
    public DateTime FileDataTime{ get; private set; }
    public SaveListManager saveListManager { get; private set; }

    public PackSaveData(SetCommandManager _command, SaveVariableData _saveVariableData, byte[] _savePanelThumbnail, DateTime fileDataTime, SaveListManager _saveListManager)
    {
        CommandMgr = _command;
        saveVariableData = _saveVariableData;
        SavePanelThumbnail = _savePanelThumbnail;
        FileDataTime = fileDataTime;
        saveListManager = _saveListManager;
    }
}
