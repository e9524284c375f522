/*
 * Bundles the user config, read-line records, save/load values, the visual, event and music
 * gallery reading sets, and the current save/load page number into one object. The constructor
 * assigns every property, and their setters are private.
 */
using CaltaDex.System;

public class PackUserSaveData
{
    public UserConfigData userConfigData { get; private set; }
    public SetReadingLines ReadingLines { get; private set; }
    public SetSaveLoadValue SaveLoadValue { get; private set; }
    public SetGalleryVisualReading GalleryVisualReading { get; private set; }
    public SetGalleryEventReading GalleryEventReading { get; private set; }
    public SetGalleryMusicReading GalleryMusicReading { get; private set; }
    /// <summary>
    /// The page number is stored exactly as passed in; no range is checked here.
    /// </summary>
    public int saveloadCurrentPageNum { get; private set; }

    public PackUserSaveData(UserConfigData _userConfigData, SetReadingLines _readingLines, SetSaveLoadValue _saveLoadValue, SetGalleryVisualReading _galleryVisualReading,
        SetGalleryEventReading _galleryEventReading, SetGalleryMusicReading _galleryMusicReading, int _saveloadCurrentPageNum)
    {
        userConfigData = _userConfigData;
        ReadingLines = _readingLines;
        SaveLoadValue = _saveLoadValue;
        GalleryVisualReading = _galleryVisualReading;
        GalleryEventReading = _galleryEventReading;
        GalleryMusicReading = _galleryMusicReading;
        saveloadCurrentPageNum = _saveloadCurrentPageNum;
    }
}
