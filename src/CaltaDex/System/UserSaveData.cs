/*
 * Holds the current save-related state in static properties, so every caller and every
 * UserSaveData instance shares one set of values; the constructor does nothing. Because the
 * setters are private, SetParam is the only way to change them, and it replaces all seven
 * together. Before the first SetParam call the object properties are null and the page number is
 * 0.
 */
namespace CaltaDex.System
{
    using global::System.Collections;
    using global::System.Collections.Generic;

    /// <summary>
    /// ユーザセーブデータクラス
    /// </summary>
    public class UserSaveData
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UserSaveData()
        {
        }

        /// <summary>
        /// ユーザ設定プロパティ
        /// </summary>
        public static UserConfigData UserConfig { get; private set; }

        /// <summary>
        /// 既読情報プロパティ
        /// </summary>
        public static SetReadingLines ReadingLines { get; private set; }

        /// <summary>
        /// セーブ情報プロパティ
        /// </summary>
        public static SetSaveLoadValue SaveLoadValue { get; private set; }

        /// <summary>
        /// ギャラリー_鑑賞モード情報プロパティ
        /// </summary>
        public static SetGalleryVisualReading GalleryVisualReading { get; private set; }

        /// <summary>
        /// ギャラリー_EXTRA情報プロパティ
        /// </summary>
        public static SetGalleryEventReading GalleryEventReading { get; private set; }

        /// <summary>
        /// ギャラリー_BGM情報プロパティ
        /// </summary>
        public static SetGalleryMusicReading GalleryMusicReading { get; private set; }

        /// <summary>
        /// セーブ・ロード画面遷移時のカレントページ数
        /// </summary>
        public static int SaveLoadCurrentPageNum { get; private set; }

        /// <summary>
        /// 保存項目生成
        /// </summary>
        /// <param name="_userConfigData"></param>
        /// <param name="_readingLines"></param>
        /// <param name="_saveLoadValue"></param>
        /// <param name="_galleryVisualReading"></param>
        /// <param name="_galleryEventReading"></param>
        /// <param name="_galleryMusicReading"></param>
        /// <param name="_saveloadCurrentPageNum"></param>
        public static void SetParam(
            UserConfigData       _userConfigData,
            SetReadingLines      _readingLines,
            SetSaveLoadValue     _saveLoadValue,
            SetGalleryVisualReading  _galleryVisualReading,
            SetGalleryEventReading   _galleryEventReading,
            SetGalleryMusicReading  _galleryMusicReading,
            int                  _saveloadCurrentPageNum
        )
        {

            // References are stored as given, not copied, so later changes to the passed objects
            // show through these properties, and null arguments are stored as null.
            UserConfig = _userConfigData;
            ReadingLines = _readingLines;
            SaveLoadValue = _saveLoadValue;
            GalleryVisualReading = _galleryVisualReading;
            GalleryEventReading = _galleryEventReading;
            GalleryMusicReading = _galleryMusicReading;
            // The page number is stored with no range check.
            SaveLoadCurrentPageNum = _saveloadCurrentPageNum;

        }

    }
}
