/* Stand-in for mpr.dll: opening and closing a network connection to \\host. An account listed in
   accounts.txt must give its password (else 1326, ERROR_LOGON_FAILURE); any other connects as the
   local logon. 0 = NO_ERROR. */
#include "accounts.h"

int WNetAddConnection2W(void *netResource, const unsigned short *password, const unsigned short *userName, unsigned flags)
{
	char u[512], p[256], *sep;
	utf8(userName, u, sizeof u);
	utf8(password, p, sizeof p);
	sep = strchr(u, '\\');
	if (!sep) return account_check("", u, p) == 0 ? 1326 : 0;
	*sep = 0;
	return account_check(u, sep + 1, p) == 0 ? 1326 : 0;
}

int WNetCancelConnection2W(const void *name, unsigned flags, int force) { return 0; }
