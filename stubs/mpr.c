/* Stand-in for mpr.dll: opening and closing a network connection to \\host; both succeed (0 = NO_ERROR). */
int WNetAddConnection2W(void *netResource, const void *password, const void *userName, unsigned flags) { return 0; }
int WNetCancelConnection2W(const void *name, unsigned flags, int force) { return 0; }
