/*
 * Declares enumerations for setting fields, usage keys and counts, search modes, types, platforms,
 * result fields and status, and configuration key names; they hold no logic.
 */
namespace SELVARIA.AS.Desktop.Common.Enums
{
    /// <summary>
    /// Members number from 0 in declaration order, so inserting or reordering a member shifts the
    /// value of every later member wherever those numbers are stored or compared.
    /// </summary>
    public enum SettingFields
    {
        DefaultUser, Username, MailID, Password, Title, URL, Thumbnail, Embed, UploadDate, Size, Color, Aspect, Face,
        FlickRLicense, FlickRCommons, FlickRLocation, FlickRType,
        Time, OrderBy, Uploaded, Isprivate, UniqueName, AudioDeviceName, VideoDeviceName, CapturePosition, IsAutoUpload, IsDownloadAllowed,
        FinalVideoPath, VideoDuration, VideoTitle, VideoUploadDate, VideoFolderName, VideoPrivacyType, UploadedStatus,
        TotalFileSize, TransferedSize, PresentationID, ZipFilePath, ZipFileSize, ElraNorUrl, Prefix, UserID, FirstName,UserType,TimeZoneId
    }

    public enum UsageKeys
    {
        UploadToElraNorClicked, NavigateToElraNorWebSite, UploadHistoryClicked, ShareEmailsUsage, YourContactListLink, CaptureAudioOnly,
        ShareFromRibbion, SettingsFromRibbion, UpdatesAndAlerts, AskAQuestion, TellYourFriends, AboutElraNor, LooksFineClicked
        , DiscardClicked, ShareButtonClicked, PlayinWMP, BrowseLocation, UrlClicked, PauseButtonClicked, ResumeButtonClicked, ReRecordButtonClicked
    }

    public enum ElraNorUsageCount
    {
        Upload, Captured, UploadStarted, LiveAudioCapture, LiveVideoCapture, ImportAudioCapture, ShareViaEmail, PostToCourses, Discarded
    }

    /// <summary>
    /// A new SearchMode defaults to AdvancedSearchMode, the first member, because its value is 0.
    /// </summary>
    public enum SearchMode { AdvancedSearchMode, NormalSearchMode, CollectionMode}
    public enum SearchType { Image, Video, Mixed, Slide}
    public enum SearchPlatform { YouTube, Vimeo, Metacafe, Flickr, PhotoBucket, Bing, brireNix, Other}
    public enum SearchResultFields { ThumbnailURL, ThumbnailWidth, ThumbnailHeight, MainImageURL, PlayerURL, Height, Width, Source, Title, Size, License, Owner, OwnerURL, FlickRID, FlickRSecret, FlickRLicense}
    /// <summary>
    /// None is declared first, so it is the default (0) value of a new SearchStatus.
    /// </summary>
    public enum SearchStatus { None, Live, Error, Cancelled, Complete }

    /// <summary>
    /// ToString on these members returns their exact spelling, so any code that uses the names as
    /// text depends on them staying unchanged.
    /// </summary>
    public enum ConfigKeyNames { Accounts, DefaultAccount, Uploads, UploadsCommonInfo, 
        YTSearchOptions, VimeoSearchOptions, BingSearchOptions, FlickRSearchOptions, DefaultImageSearch, DefaultVideoSearch, 
        ChkUpdates, ShowAlerts, NoUpdates, SendInfo, UniqueKey, 
        LastInfoUpdate, Capture, 
        AudioDeviceName, VideoDeviceName, CapturePosition, Categories, License,
        MediaUploadDetails, CapturePrjDetails, VideoUploadedHis, TrayUploadHis
    }

}
