internal struct ConverterBusinessLogicNative { internal struct OnUiReadyFiles { } }
internal struct ConverterServiceConfigNative { }
internal struct ConverterTrackCollectionNative { }
internal struct ConverterTrackConversionPreviewNative { }
internal struct ConverterTrackConversionProgressNative { }
internal struct ConverterVcdwNative { }
internal struct CConverterTormeraComponentNative { }
internal struct NativeCallback { }
internal struct BusinessLogicHandle { }
internal struct ServiceConfigHandle { }
internal struct TrackCollectionHandle { }
internal struct ConversionProgressHandle { }
internal struct ConversionPreviewHandle { }
internal struct VcdwHandle { }
internal struct FileAdditionProgressHandle { }
internal struct MediaFileListHandle { }
internal struct ItemStateHandle { }
internal struct PostProcessingHandle { }
internal struct FeaturesValidatorHandle { }
internal struct TagsCollectionRoot { }
internal struct TagsCollectionInterchange { }
internal struct ManagedRootA { }
internal struct ManagedRootB { }
internal struct CPersistObjects { }
internal struct CConversionProgressReporter { }
internal struct CConversionSessionNotifier { }
internal struct CTotalConversionProgressNotifier { }
internal struct CTrackConversionProgressNotifier { }
internal struct CMultimediaTimer { }
internal struct IConversionSessionListener { }
internal struct ITotalConversionProgressListener { }
internal struct ITrackConversionProgressListener { }
internal struct ITrackRecordingPreview { }
internal struct ITrackProgressMonitor { }
internal struct IVcdwEventListener { }
internal struct IConversionStartStopListener { }
internal struct IAudioStreamGrabber { internal enum eEvent { } }
internal struct CVideoCaptureStatus { }
internal struct CConvertFilesConfig { }
internal struct CFormatString { }
internal struct CConversionProblem { internal struct FileInfo { } }
internal struct CDVDRecorder { }
internal struct CDVDRecorderListeners { }
internal struct IDVDRecorderListener { }
internal struct CPostProcessingConfig { }
internal struct CDVDRecordingWizardPage { internal enum Layout { Standard, Compact } }
internal struct CDVDRecordingWizardPage1 { }
internal struct CDVDRecordingWizardPage2 { }
internal struct CDVDRecordingWizardSheet { internal struct CPageLayout { } }
internal struct IDVDRecordingWizardSheet { }
internal struct CDialogWithExceptionHandler { }
internal struct CFullScreenDlg { }
internal struct CWndFPSReader { }
internal struct CPPQItem { }
internal struct CPPQItemWithManagedData { }
internal struct CPPQConnector { }
internal struct CTrackFinalizationData { }
internal struct CPictureTagArgs { }
internal struct IPostProcessingQueue { internal struct CJob { } }

internal static class ConverterDefs
{
	internal struct ConverterFileProperties { }
	internal enum EConversionResults { }
	internal enum EPlayer { }
}

internal enum CONVERSION_RESULT { SUCCESS, SUCCESS_WITH_ERRORS, FAILED }

internal enum PLAYER_PROXY { WMP, ARCADE, TORMERA }

internal enum ConvertSession { Nested, DVD_Backup, DVD_Direct, AudibleBook }
internal struct CFileOutputOptions { }
internal struct CConverterTrackConversionProgressGlobals { }
internal struct CConverterVcdwGlobal { }
