/* Stand-in for user32.dll: the system-menu calls of the logon dialog; they do nothing and succeed. */
int GetSystemMenu(int hwnd, int bRevert) { return 1; }
int RemoveMenu(int hMenu, int nPosition, int wFlags) { return 1; }
