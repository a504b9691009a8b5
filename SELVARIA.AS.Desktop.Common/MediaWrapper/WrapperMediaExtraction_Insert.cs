/*
 * Loads a media extraction and slide insertion library at run time and calls its MediaInfo,
 * InsertClass and ThumbnailCreator types by reflection, choosing the method by a string name.
 * InitializeDetails must run first to fill mediaAssembly. Each Invoke call then creates a new
 * instance of the library type and builds its arguments from the public input fields, which must
 * be set beforehand. Results come back in a ReturnVariables struct, and insert calls also copy the
 * instance's Status and error properties into this object's fields. For InsertCollection, the
 * library's status, error and completion events are bound to private handlers that re-raise them
 * through this class's own events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using DRARAREN.CustomException;
using SELVARIA.AS.Desktop.Common.Enums;

namespace SELVARIA.AS.Desktop.Common.MediaWrapper
{
    public class WrapperMediaExtraction_Insert
    {
        /// <summary>
        /// Compared with Config.App_Version in InitializeDetails: a value of 15 or more loads the
        /// library from the program folder, and anything lower loads it from the Office14
        /// subfolder. For example, 14 picks Office14 and 16 picks the main folder.
        /// </summary>
        private const int OFFICE_VERSION = 15;

        #region Insert Event Handlers

        /// <summary>
        /// These three signatures match the private handlers that InsertCollection binds to the
        /// library's events by name, so subscribers receive the library's arguments unchanged.
        /// </summary>
        public delegate void InsertStatus(string webURLForFile, string statusMessage, bool inProgress, bool isImage);
        public delegate void InsertError(string errorCode, string errorMessageAddOn, string errorMessage, Error.MessageMode messageMode);
        public delegate void InsertComplete();

        /// <summary>
        /// The handlers below raise these events directly. A null event means no subscriber.
        /// </summary>
        public event InsertStatus InsertStatusEvent;
        public event InsertError InsertErrorEvent;
        public event InsertComplete InsertCompleteEvent;

        #endregion

        #region Members

        /// <summary>
        /// Each input field is read only when the matching Invoke call builds its argument array.
        /// inputFilePath feeds CheckForLinkedMedia, CheckforPasswordProtected, GetMediaInfo and
        /// GetThumbnail, and outPutPath is the second GetMediaInfo argument.
        /// </summary>
        public string inputFilePath = string.Empty;
        public string outPutPath = string.Empty;
        //Used for insertObjectInslide
        public string localPathForImage = string.Empty;
        //Insert Video
        public string videoUri = string.Empty;
        public string videoThumbnailPath = string.Empty;
        //Insert selected media collection
        public bool fitToSlide = false;
        /// <summary>
        /// sourcePathArray, licenseInfo, isOneOnEachSlide, isStartingFromFirstSlide and
        /// tempLocalPath are passed to InsertCollection in that order as its five arguments.
        /// </summary>
        public List<KeyValuePair<string, string>> sourcePathArray = null;
        public Dictionary<string, Dictionary<string, string>> licenseInfo = null;
        public bool isOneOnEachSlide = false;
        public bool isStartingFromFirstSlide = false;
        public string tempLocalPath = string.Empty;

        #endregion

        #region Variables

        //MediaInfo
        Assembly mediaAssembly=null;
        public int appVersion;

        /// <summary>
        /// ErrorMode, ErrorCode and ErrorTrace are written only from the library instance's
        /// properties after a failed insert call. Nothing resets them, so values from an earlier
        /// call stay until overwritten.
        /// </summary>
        public Error.MessageMode ErrorMode;
        public enum InsertStatusEnum{Complete, Error, Cancelled};
        /// <summary>
        /// Read back from the library's Status property after both successful and failed insert
        /// calls, but only when that property exists; InsertErrorHandler can also set it to
        /// Cancelled.
        /// </summary>
        public InsertStatusEnum Status;

        public string ErrorCode = string.Empty;
        public string ErrorTrace = string.Empty;
        public string ErrorMessageAddOn = string.Empty;
        public Error.MessageResult ErrorResult;

        #endregion

        #region Public Functions

        /// <summary>
        /// Must run before any Invoke method; until then mediaAssembly is null.
        /// </summary>
        public void InitializeDetails()
        {
            try
            {
                // ProxyDomain is created with new, so its Assembly.LoadFrom call loads the library
                // into the current application domain.
                ProxyDomain proxyDomain = new ProxyDomain();
                // The library path is built from this assembly's own code base, so the library is
                // looked for beside it or in the Office14 folder beneath it.
                string CurrentUrl = Assembly.GetExecutingAssembly().GetName().CodeBase;
                CurrentUrl = System.IO.Path.GetDirectoryName(CurrentUrl);
                // If the directory comes back as file:\C:\App, IndexOf finds the colon-backslash
                // after file at index 4. The substring then starts at 6 and takes Length - 6 = 6
                // characters, giving C:\App.
                CurrentUrl = CurrentUrl.Substring(CurrentUrl.IndexOf(":\\") + 2, CurrentUrl.Length - 6);
                if (!(Config.App_Version < OFFICE_VERSION))
                    mediaAssembly = proxyDomain.GetAssembly(CurrentUrl + @"\aSDMediaExtractionAndPPTInsertion.dll");
                else
                    mediaAssembly = proxyDomain.GetAssembly(CurrentUrl + @"\Office14\aSDMediaExtractionAndPPTInsertion.dll");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Every failure here is logged, including a null mediaAssembly, a missing type, or an
        /// AmbiguousMatchException from an overloaded name. The caller then sees returnValue false
        /// and returnString null.
        /// </summary>
        public ReturnVariables InvokeMediaInfoMethods(string method)
        {
            // Starts as the default struct: returnValue false, returnString null, returnInt 0,
            // returnBitmap null. A method name that matches no case returns it unchanged.
            ReturnVariables retVariables = new ReturnVariables();
            try
            {
                Type type = mediaAssembly.GetType("aSDMediaExtractionAndPPTInsertion.MediaInfo");
                MethodInfo mi = null;
                ParameterInfo[] methodParams = null;
                object[] args = null;
                switch (method)
                {
                    case "CheckForLinkedMedia":
                    case "CheckforPasswordProtected":
                        // Both checks take the same path: a parameterless library method is called
                        // with no arguments, otherwise inputFilePath is the single argument, and
                        // the result is converted to bool.
                        mi = type.GetMethod(method);

                        if (mi != null)
                        {
                            methodParams = mi.GetParameters();
                            Object instance = Activator.CreateInstance(type);
                            // Exceptions from the check itself are swallowed here without logging,
                            // leaving returnValue false, which the caller cannot tell apart from a
                            // real false result.
                            try
                            {
                                if (methodParams.Length == 0)
                                    retVariables.returnValue = Convert.ToBoolean(mi.Invoke(instance, null));
                                else
                                {
                                    args = new object[] { this.inputFilePath };
                                    retVariables.returnValue = Convert.ToBoolean(mi.Invoke(instance, args));
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        break;
                    case "GetMediaInfo":
                        mi = type.GetMethod(method);
                        if (mi != null)
                        {
                            methodParams = mi.GetParameters();
                            Object instance = Activator.CreateInstance(type);
                            // Without parameters the result goes to returnValue. With parameters,
                            // inputFilePath and outPutPath are passed and the result's ToString
                            // goes to returnString; errors here, including a null result, reach
                            // the outer catch and are logged.
                            if (methodParams.Length == 0)
                                retVariables.returnValue = Convert.ToBoolean(mi.Invoke(instance, null));
                            else
                            {
                                args = new object[] { this.inputFilePath, this.outPutPath };
                                retVariables.returnString = mi.Invoke(instance, args).ToString();
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Error.WriteLog("MediaWrapper.InvokeMediaInfoMethods", ex.ToString());
            }

            return retVariables;
        }

        //        Call certain functions from aSDMediaExtractionAndPPTInsertion.dll

        public ReturnVariables InvokeInsertClassMethods(string method)
        {
            // Unlike the other Invoke methods, nothing here is wrapped in a try, so a null
            // mediaAssembly or a missing type throws to the caller. Library failures are copied into
            // Status and the Error fields rather than rethrown, except for AddYouTubeVideo.
            ReturnVariables retVariables = new ReturnVariables();
            Type type = mediaAssembly.GetType("aSDMediaExtractionAndPPTInsertion.InsertClass");
            MethodInfo mi = null;
            ParameterInfo[] methodParams = null;
            object[] args = null;

            switch (method)
            {
                // The library's return value is converted to int into returnInt, then Status is
                // read from the same instance.
                case "GetCurrentSlideIndex":
                    mi = type.GetMethod(method);

                    if (mi != null)
                    {
                        Object instance = Activator.CreateInstance(type);
                        try
                        {
                            retVariables.returnInt = Convert.ToInt32(mi.Invoke(instance, null));
                            PropertyInfo piStatus = type.GetProperty("Status");
                            if (piStatus != null)
                                this.Status = (InsertStatusEnum)piStatus.GetValue(instance, null);
                        }
                        catch (Exception ex)
                        {
                            // On failure the outcome is read from the instance's ErrorCode,
                            // Status, ErrorTrace and ErrorMode properties, each only if it exists.
                            // A null ErrorCode or ErrorTrace value makes ToString throw out of
                            // this catch to the caller.
                            PropertyInfo pi = type.GetProperty("ErrorCode");
                            if (pi != null)
                                this.ErrorCode = pi.GetValue(instance, null).ToString();
                            PropertyInfo piStatus = type.GetProperty("Status");
                            if (piStatus != null)
                                this.Status = (InsertStatusEnum)piStatus.GetValue(instance, null);
                            PropertyInfo piErrorTrace = type.GetProperty("ErrorTrace");
                            if (piErrorTrace != null)
                                this.ErrorTrace = piErrorTrace.GetValue(instance, null).ToString();
                            PropertyInfo piErrorMode = type.GetProperty("ErrorMode");
                            if (piErrorMode != null)
                                this.ErrorMode = (Error.MessageMode)piErrorMode.GetValue(instance, null);

                        }
                    }
                    break;
                case "InsertObjectInSlide":
                    mi = type.GetMethod(method);

                    if (mi != null)
                    {
                        methodParams = mi.GetParameters();
                        Object instance = Activator.CreateInstance(type);
                        try
                        {
                            // The library's return value is ignored; success or failure shows only
                            // through Status and the error fields, copied the same way as for
                            // GetCurrentSlideIndex.
                            args = new object[] { this.localPathForImage };
                            mi.Invoke(instance, args);
                            PropertyInfo piStatus = type.GetProperty("Status");
                            if (piStatus != null)
                                this.Status = (InsertStatusEnum)piStatus.GetValue(instance, null);
                        }
                        catch (Exception ex)
                        {
                            PropertyInfo pi = type.GetProperty("ErrorCode");
                            if (pi != null)
                                this.ErrorCode = pi.GetValue(instance, null).ToString();
                            PropertyInfo piStatus = type.GetProperty("Status");
                            if (piStatus != null)
                                this.Status = (InsertStatusEnum)piStatus.GetValue(instance, null);
                            PropertyInfo piErrorTrace = type.GetProperty("ErrorTrace");
                            if (piErrorTrace != null)
                                this.ErrorTrace = piErrorTrace.GetValue(instance, null).ToString();
                            PropertyInfo piErrorMode = type.GetProperty("ErrorMode");
                            if (piErrorMode != null)
                                this.ErrorMode = (Error.MessageMode)piErrorMode.GetValue(instance, null);

                        }
                    }
                    break;
                case "AddYouTubeVideo":
                    // The explicit (string, string, bool) signature picks this overload by
                    // parameter types, where GetMethod by name alone would throw if
                    // AddYouTubeVideo were overloaded. The bool argument is always false here.
                    mi = type.GetMethod(method, new Type[] { typeof(string), typeof(string), typeof(bool) });

                    if (mi != null)
                    {
                        methodParams = mi.GetParameters();
                        Object instance = Activator.CreateInstance(type);
                        try
                        {
                            args = new object[] { this.videoUri, this.videoThumbnailPath, false };
                            mi.Invoke(instance, args);
                            PropertyInfo piStatus = type.GetProperty("Status");
                            if (piStatus != null)
                                this.Status = (InsertStatusEnum)piStatus.GetValue(instance, null);
                        }
                        catch (Exception ex)
                        {
                            // Invoke wraps the library's exception in a TargetInvocationException,
                            // so the inner exception is logged and rethrown to give the caller the
                            // library's own error. Status and the error fields are not updated on
                            // this path.
                            Error.WriteLog("MediaWrapper.AddYouTubeVideo", ex.InnerException.ToString());
                            throw ex.InnerException;
                        }
                    }
                    break;

                case "InsertCollection":
                    // The try below logs any failure in instance creation, event binding or
                    // reading error properties, so after this lookup InsertCollection does not
                    // throw to the caller.
                    mi = type.GetMethod(method);
                    try
                    {

                        if (mi != null)
                        {
                            methodParams = mi.GetParameters();
                            // A new library instance per call means the handlers are added only to
                            // this instance and do not pile up across calls.
                            Object instance = Activator.CreateInstance(type);
                            // binding event handler here 
                            EventInfo insertStatus_EI = type.GetEvent("InsertStatusEvent");
                            // Each event is bound by name to a private handler of this object with
                            // Delegate.CreateDelegate, which needs the handler's parameters to fit
                            // the library's delegate type. A missing event gives a null EventInfo,
                            // and the resulting exception is logged by the outer catch before
                            // Invoke runs.
                            insertStatus_EI.AddEventHandler(instance, Delegate.CreateDelegate(insertStatus_EI.EventHandlerType, this, "InsertStatusHandler"));

                            EventInfo insertError_EI = type.GetEvent("InsertErrorEvent");
                            insertError_EI.AddEventHandler(instance, Delegate.CreateDelegate(insertError_EI.EventHandlerType, this, "InsertErrorHandler"));

                            EventInfo insertComplete_EI = type.GetEvent("InsertCompleteEvent");
                            insertComplete_EI.AddEventHandler(instance, Delegate.CreateDelegate(insertComplete_EI.EventHandlerType, this, "InsertCompleteHandler"));
                            try
                            {
                                args = new object[] { sourcePathArray, licenseInfo, isOneOnEachSlide, isStartingFromFirstSlide, tempLocalPath };
                                // Status, error and completion events reach the handlers during
                                // this call. Afterwards Status is read back, which replaces a
                                // Cancelled value set by InsertErrorHandler whenever the property
                                // exists.
                                mi.Invoke(instance, args);
                                PropertyInfo piStatus = type.GetProperty("Status");
                                if (piStatus != null)
                                    this.Status = (InsertStatusEnum)piStatus.GetValue(instance, null);
                            }
                            catch (Exception ex)
                            {
                                PropertyInfo pi = type.GetProperty("ErrorCode");
                                if (pi != null)
                                    this.ErrorCode = pi.GetValue(instance, null).ToString();
                                PropertyInfo piStatus = type.GetProperty("Status");
                                if (piStatus != null)
                                    this.Status = (InsertStatusEnum)piStatus.GetValue(instance, null);
                                PropertyInfo piErrorTrace = type.GetProperty("ErrorTrace");
                                if (piErrorTrace != null)
                                    this.ErrorTrace = piErrorTrace.GetValue(instance, null).ToString();
                                PropertyInfo piErrorMode = type.GetProperty("ErrorMode");
                                if (piErrorMode != null)
                                    this.ErrorMode = (Error.MessageMode)piErrorMode.GetValue(instance, null);

                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        Error.WriteLog("MediaWrapper.InsertCollection", ex.ToString());
                    }
                    break;
            }
            return retVariables;
        }

        #region Event Handlers


        /// <summary>
        /// Forwards the library's progress updates to this class's subscribers; an exception thrown
        /// by a subscriber is logged here instead of reaching the library.
        /// </summary>
        void InsertStatusHandler(string webURLForFile, string statusMessage, bool inProgress, bool isImage)
        {
            try
            {
                // Subscribers have to be attached before InsertCollection runs. With none, the
                // update goes nowhere.
                if (this.InsertStatusEvent != null)
                    this.InsertStatusEvent(webURLForFile, statusMessage, inProgress, isImage);
            }
            catch (Exception ex)
            {
                Error.WriteLog("MediaWrapper.InsertStatusEvent", ex.ToString());
            }
        }

        void InsertErrorHandler(string errorCode, string errorMessageAddOn, string errorMessage, Error.MessageMode messageMode)
        {
            try
            {
                // An error code containing Insert Aborted marks the run Cancelled and is not
                // forwarded, while other errors go to InsertErrorEvent. A null errorCode throws in
                // Contains and is only logged.
                if (errorCode.Contains("Insert Aborted"))
                    this.Status = InsertStatusEnum.Cancelled;
                else if (this.InsertErrorEvent != null)
                    this.InsertErrorEvent(errorCode, errorMessageAddOn, errorMessage, messageMode);
            }
            catch (Exception ex)
            {
                Error.WriteLog("MediaWrapper.InsertErrorHandler", ex.ToString());
            }
        }

        void InsertCompleteHandler()
        {
            try
            {
                // Forwards completion; as with the other handlers, subscriber exceptions are
                // logged and kept from the library.
                if (InsertCompleteEvent != null)
                    InsertCompleteEvent();
            }
            catch (Exception ex)
            {
                Error.WriteLog("MediaWrapper.InsertCompleteHandler", ex.ToString());
            }
        }
        #endregion
        #endregion
        /// <summary>
        /// Each call fills one field: returnValue for the boolean checks and parameterless
        /// GetMediaInfo, returnString for GetMediaInfo with parameters, returnInt for
        /// GetCurrentSlideIndex, and returnBitmap for GetThumbnail. The other fields keep their
        /// defaults.
        /// </summary>
        public struct ReturnVariables
        {
            public Boolean returnValue;
            public String returnString;
            public int returnInt;
            public Bitmap returnBitmap;
        }
        /// <summary>
        /// Invokes functions of the ThumbnailCreator class.
        /// </summary>
        /// <param name="method">The method that wishes to be invoked.</param>
        public ReturnVariables InvokeExtractThumbMethods(string method)
        {
            ReturnVariables retVariables = new ReturnVariables();
            try
            {
                Type type = mediaAssembly.GetType("aSDMediaExtractionAndPPTInsertion.ThumbnailCreator");
                MethodInfo mi = null;
                ParameterInfo[] methodParams = null;
                object[] args = null;

                switch (method)
                {
                    case "GetThumbnail":
                        mi = type.GetMethod(method);

                        if (mi != null)
                        {
                            methodParams = mi.GetParameters();
                            Object instance = Activator.CreateInstance(type);
                            // DesiredSize is copied onto the instance before GetThumbnail, so set
                            // it first; if it was never set, it is an empty 0 by 0 Size.
                            PropertyInfo pi = type.GetProperty("DesiredSize");
                            if (pi != null)
                                pi.SetValue(instance, DesiredSize, null);
                            // The result is cast to Bitmap. A result of another type, or any other
                            // error, is swallowed by the bare catch below, leaving returnBitmap
                            // null with nothing logged.
                            if (methodParams.Length == 0)
                                retVariables.returnBitmap = (Bitmap)(mi.Invoke(instance, null));
                            else
                            {
                                args = new object[] { this.inputFilePath };
                                retVariables.returnBitmap = (Bitmap)(mi.Invoke(instance, args));
                            }
                        }
                        break;
                }
            }
            catch
            {

            }

            return retVariables;
        }
        private Size desiredSize;
        public Size DesiredSize { get => desiredSize; set => desiredSize = value; }

        /// <summary>
        /// Wraps Assembly.LoadFrom; a failed load is rethrown and, from InitializeDetails, reaches
        /// that method's caller.
        /// </summary>
        private class ProxyDomain : MarshalByRefObject
        {
            public Assembly GetAssembly(string AssemblyPath)
            {
                try
                {
                    return Assembly.LoadFrom(AssemblyPath);
                }
                catch (System.Exception)
                {
                    throw;
                }
            }
        }
    }
}
