/*
 * Holds project-wide static state and looks up localized message text. Each Message property asks
 * the shared resource manager in ClassObjects for a fixed key, in the language held by
 * Strings.AppLanguage. The manager must therefore be assigned before any message is read, and a
 * language change affects every later lookup.
 */
using System;
using System.Text;
using System.Windows.Forms;
using SYSLocalLibrary;
using System.Resources;

namespace ExportModule.Classes
{
    public class Commons
    {
        /// <summary>
        /// This class is used to interect with Classes and Objects used through all the project.
        /// </summary>
        public class ClassObjects
        {
            /// <summary>
            /// Null until assigned elsewhere. Every Message getter dereferences it, so reading a
            /// message earlier throws a NullReferenceException.
            /// </summary>
            public static ClassResourceManager ResourceStrManager;
        }

        /// <summary>
        /// String value 
        /// </summary>
        public class Strings
        {
            /// <summary>
            /// Passed as the language argument on each lookup. The getters read it every time, so
            /// no message text is cached.
            /// </summary>
            public static string AppLanguage = "fr";
        }

        internal class Message
        {
            internal static String DUPLICATEDATE
            {
                get { return ClassObjects.ResourceStrManager.GetString("DUPLICATEDATE", Strings.AppLanguage); }
            }

            internal static String DATEVALID_SELECTEDDATESHOULDGREATERTHANENDDATE
            {
                get {
                    return ClassObjects.ResourceStrManager.GetString ( "DATEVALID_SELECTEDDATESHOULDGREATERTHANENDDATE",
                                                                       Strings.AppLanguage );
                }
            }

            internal static String DATEVALID_STARTDATESHOULDNOTGREATERCURRENTDATE
            {
                get {
                    return ClassObjects.ResourceStrManager.GetString ( "DATEVALID_STARTDATESHOULDNOTGREATERCURRENTDATE",
                                                                       Strings.AppLanguage );
                }
            }

            internal static String DATEVALID_SELECTEDDATESHOULDGREATERTHANCURRENT
            {
                get {
                    return ClassObjects.ResourceStrManager.GetString ( "DATEVALID_SELECTEDDATESHOULDGREATERTHANCURRENT",
                                                                       Strings.AppLanguage );
                }
            }
        }
    }
}
