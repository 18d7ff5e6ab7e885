using System;
using System.Runtime.InteropServices;

namespace CatChecker.UserInterface.Logon
{
    public partial class logonDialog
    {
        /// <summary>
        /// Win32 API calls for the window's system menu; iPOSITION and iFLAGS are the values that
        /// NoFormCloseButton passes to RemoveMenu.
        /// </summary>
        public const string DEFAULT_USER_DOMAIN_VALUE = "CORP00\\";
        public const string DEFAULT_PW_VALUE = "";
        public const long iPOSITION = 61536L;
        public const long iFLAGS = 0L;

        [DllImport("user32", EntryPoint = "GetSystemMenu", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int GetSystemMenu(int hwnd, int bRevert);

        [DllImport("user32", EntryPoint = "RemoveMenu", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int RemoveMenu(int hMenu, int nPosition, int wFlags);

        // Removes the close entry from the window's system menu
        public int NoFormCloseButton(int iHWND)
        {
            // false converts to 0, so the window's current system menu is changed rather than
            // reset to its default.
            int hMenu = GetSystemMenu(iHWND, Convert.ToInt32(false));
            // iPOSITION 61536 is SC_CLOSE (0xF060). Flag 0 is MF_BYCOMMAND, so the item is found by
            // command ID, not by position.
            return RemoveMenu(hMenu, (int)iPOSITION, (int)iFLAGS);
        }

        private logonDialogController mController = null;
    }
}
