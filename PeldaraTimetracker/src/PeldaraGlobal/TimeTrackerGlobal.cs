using System;
using System.Windows.Forms;

namespace Peldara.Timetracker.PeldaraGlobal
{
    /// <summary>
    /// Holds process-wide mutable state shared by the forms. Every member is static, so values set
    /// by one screen are seen by all others.
    /// </summary>
    public class TimeTrackerGlobal
    {
        #region Static variables
        /// <summary>
        /// Default Short description in the front end
        /// </summary>
        public const string SHORT_DESCRIPTION_TEXT = "Short Description";
        /// <summary>
        /// Default Detail description in the front end
        /// </summary>
        public const string DETAIL_DESCRIPTION_TEXT = "Detail Description";
        #endregion
        /// <summary>
        /// Default user name.
        /// </summary>
        public static string DEFAULT_USER = "guest";
        /// <summary>
        /// Default database name (This is the name of the Access database file used in this project)
        /// </summary>
        public static string DBname = "Great Budget TT.mdb";
        /// <summary>
        /// Help file name
        /// </summary>
        public static string Helpfilename = "Great Budget Time Tracker.chm";
        /// <summary>
        /// User name
        /// </summary>
        public static string userName = "";
        /// <summary>
        /// Short description
        /// </summary>
        public static string autoTextDesc = TimeTrackerGlobal.SHORT_DESCRIPTION_TEXT;
        /// <summary>
        /// detail description
        /// </summary>
        public static string autoTextMemo = TimeTrackerGlobal.DETAIL_DESCRIPTION_TEXT;
        /// <summary>
        /// The node that auto start menu choose
        /// </summary>
        public static TreeNode autoTreeNode = null;
        /// <summary>
        /// Db connection string
        /// </summary>
        public static string connStr = "";
        /// <summary>
        /// Activity
        /// </summary>
        public static string sActivity = "";
        /// <summary>
        /// Project
        /// </summary>
        public static string sProject = "";
        /// <summary>
        /// When hitting the start button, set this variable to the time
        /// </summary>
        public static DateTime dtStart;
        /// <summary>
        /// When doing the auto start service, set this variable to the time
        /// </summary>
        public static DateTime dtAutoStart;
        /// <summary>
        /// When hitting the stop button, set this variable to the time
        /// </summary>
        public static DateTime dtStop;
        /// <summary>
        /// The message box warnning message
        /// </summary>
        public static string[] DataErrorMessages = {"Please select a task from a category in the navigator",
                                "The start time should be earlier than the end time"};

        /// <summary>
        /// Returns the text after the first occurrence of c, or "" when c is absent. For example,
        /// "Work:Coding" with ':' gives "Coding", and "Coding" with ':' gives "". If c is the last
        /// character, the result is also "". The string s must not be null, since IndexOf is called
        /// on it.
        /// </summary>
        public static string FindSubStringAfterChar(string s, char c)
        {
            int index;            // I'm using the IndexOf method
            // IndexOf returns -1 when c is missing, so adding one maps "not found" to 0 and "found
            // at i" to i + 1.
            index = s.IndexOf(c) + 1;     // index to the 1st position after c

            // Only a zero index means c was not found. Any positive index is at most s.Length,
            // which Substring accepts, so no range check is needed.
            if (index > 0)        // check for valid return iondex
                return s.Substring(index);
            else
                return "";
        }


    }
}
