/* Stand-in for kernel32.dll: CloseHandle for the token of LogonUserW; succeeds. */
int CloseHandle(void *handle) { return 1; }
