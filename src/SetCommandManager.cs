/// <summary>
/// Groups one state holder per command category, such as BGM, CG display and position, text,
/// backlog and save data, and exposes each through a settable property. The constructor creates
/// every holder, since the properties start out null. ResetSaveData swaps in the holders stored in
/// data.CommandMgr by reference. VoiceEffectValue, MoveParamValue, ThumbFile and the three gallery
/// readers are not replaced there and keep their current objects.
/// </summary>
public class SetCommandManager
{
    public SetCommandManager()
    {
        if (SetBgmValue == null)
            SetBgmValue = new SetBgmValue();
        if (SetSeValue == null)
            SetSeValue = new SetSeValue();
        if (SetSeVolumeValue == null)
            SetSeVolumeValue = new SetSeVolumeValue();
        if (SeEffectValue == null)
            SeEffectValue = new SetSeEffectValue();
        if (EnvValue == null)
            EnvValue = new SetEnvValue();
        if (EnvEffectValue == null)
            EnvEffectValue = new SetEnvEffectValue();
        if (EnvAutoValue == null)
            EnvAutoValue = new SetEnvAutoValue();
        if (VoiceVolumeValue == null)
            VoiceVolumeValue = new SetVoiceVolumeValue();
        if (VoiceEffectValue == null)
            VoiceEffectValue = new SetVoiceEffectValue();
        if (GoSubValue == null)
            GoSubValue = new SetGoSubValue();
        if (CgCurrentValue == null)
            CgCurrentValue = new SetCgCurrentValue();
        if (SetCgPositionValue == null)
            SetCgPositionValue = new SetCgPositionValue();
        if (MoveParamValue == null)
            MoveParamValue = new SetMoveParamValue();
        if (TextCurrentValue == null)
            TextCurrentValue = new SetTextCurrentValue();
        if (ReadTextFile == null)
            ReadTextFile = new SetReadTextFile();
        if (BackLogData == null)
            BackLogData = new SetBackLogData();
        if (FilterValue == null)
            FilterValue = new SetFilterValue();
        if (GalleryVisualReading == null)
            GalleryVisualReading = new SetGalleryVisualReading();
        if (GalleryEventReading == null)
            GalleryEventReading = new SetGalleryEventReading();
        if (GalleryMusicReading == null)
            GalleryMusicReading = new SetGalleryMusicReading();
        if (ThumbFile == null)
            ThumbFile = new SetThumbFile();
        if (SaveLoad == null)
            SaveLoad = new SetSaveLoadValue();
    }

    public SetBgmValue SetBgmValue { get; set; }
    public SetSeValue SetSeValue { get; set; }
    public SetSeVolumeValue SetSeVolumeValue { get; set; }
    public SetSeEffectValue SeEffectValue { get; set; }
    public SetEnvValue EnvValue { get; set; }
    public SetEnvEffectValue EnvEffectValue { get; set; }
    public SetEnvAutoValue EnvAutoValue { get; set; }
    public SetVoiceVolumeValue VoiceVolumeValue { get; set; }
    public SetVoiceEffectValue VoiceEffectValue { get; set; }
    public SetGoSubValue GoSubValue { get; set; }
    public SetCgCurrentValue CgCurrentValue { get; set; }
    public SetCgPositionValue SetCgPositionValue { get; set; }
    public SetMoveParamValue MoveParamValue { get; set; }
    public SetTextCurrentValue TextCurrentValue { get; set; }
    public SetReadTextFile ReadTextFile { get; set; }
    public SetBackLogData BackLogData { get; set; }
    public SetFilterValue FilterValue { get; set; }
    public SetGalleryVisualReading GalleryVisualReading { get; set; }
    public SetGalleryEventReading GalleryEventReading { get; set; }
    public SetGalleryMusicReading GalleryMusicReading { get; set; }
    public SetThumbFile ThumbFile { get; set; }
    public SetSaveLoadValue SaveLoad { get; set; }

    public void ResetSaveData(PackSaveData data)
    {
        SetBgmValue = data.CommandMgr.SetBgmValue;
        SetSeValue = data.CommandMgr.SetSeValue;
        SetSeVolumeValue = data.CommandMgr.SetSeVolumeValue;
        SeEffectValue = data.CommandMgr.SeEffectValue;
        EnvValue = data.CommandMgr.EnvValue;
        EnvEffectValue = data.CommandMgr.EnvEffectValue;
        EnvAutoValue = data.CommandMgr.EnvAutoValue;
        VoiceVolumeValue = data.CommandMgr.VoiceVolumeValue;
        GoSubValue = data.CommandMgr.GoSubValue;
        CgCurrentValue = data.CommandMgr.CgCurrentValue;
        SetCgPositionValue = data.CommandMgr.SetCgPositionValue;
        TextCurrentValue = data.CommandMgr.TextCurrentValue;
        ReadTextFile = data.CommandMgr.ReadTextFile;
        BackLogData = data.CommandMgr.BackLogData;
        FilterValue = data.CommandMgr.FilterValue;
        SaveLoad = data.CommandMgr.SaveLoad;
    }
}
