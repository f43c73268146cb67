/*
 * Holds static state shared by the forms: display strings, the current priority, the run window's
 * output box and a count of open help windows. GetAssemblyAttributes should run before any form
 * reads the names. Prn and PLn append straight to runTextOut, so it must be assigned first.
 * SetPriority affects only the calling thread.
 */
using System.Reflection;
using System.Windows.Forms;

namespace MyNamespace
{
    /// <summary>
    /// Names, settings and output shared by the forms.
    /// </summary>
    public class Global
    {
        public static string name1, name2, version, author, address, title, pName, programURL;
        public static int pri;
        public static RichTextBox runTextOut;
        public static RunForm objRunForm;
        public static bool runFormUp;
        /// <summary>
        /// Each HelpForm constructor increments this and its Closed handler decrements it, so it
        /// counts open help windows.
        /// </summary>
        public static int helpUp;

        public static void GetAssemblyAttributes()
        //Names from the attributes that the build file sets
        {
            Assembly a = typeof(Global).Assembly;
            // Each single-attribute lookup returns null when the assembly lacks that attribute, so
            // all five attributes must be present for this to succeed.
            pName = a.GetCustomAttribute<AssemblyProductAttribute>().Product;
            name1 = a.GetCustomAttribute<AssemblyTitleAttribute>().Title;
            name2 = a.GetCustomAttribute<AssemblyDescriptionAttribute>().Description;
            version = a.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion;
            author = a.GetCustomAttribute<AssemblyCompanyAttribute>().Company;
            foreach (AssemblyMetadataAttribute m in a.GetCustomAttributes<AssemblyMetadataAttribute>())
            {
                // A later Address entry overwrites an earlier one. With none, address stays null
                // and prints as empty.
                if (m.Key == "Address") address = m.Value;
            }
            title = pName + " - " + name1;
        }
        public static void SetPriority(int iPri)
        //-2..2: Lowest, BelowNormal, Normal, AboveNormal, Highest
        {
            pri = iPri;
            // Adding 2 maps the -2..2 range onto ThreadPriority's values 0..4; for example, -1
            // becomes 1, BelowNormal.
            System.Threading.Thread.CurrentThread.Priority = (System.Threading.ThreadPriority)(iPri + 2);
        }
        public static void DisplayPriority()
        {
            PLn("Execution priority = " + pri + " (" + System.Threading.Thread.CurrentThread.Priority + ")");
        }
        public static void PLn(string st)
        {
            Prn(st + "\n");
        }
        public static void Prn(string st)
        {
            runTextOut.AppendText(st);
        }
        public static bool IsInt32(string st)
        {
            int i;
            return System.Int32.TryParse(st, out i);
        }
        public static string DeleteExtraDelimiters(string st)
        //One space between words, none before or after
        {
            // Only spaces are split on, so tabs stay. "  a   b " becomes "a b", and an all-space
            // string becomes empty.
            return string.Join(" ", st.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
