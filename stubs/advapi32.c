/* Stand-in for advapi32.dll: LogonUserW checks DOMAIN\user and password against accounts.txt. */
#include "accounts.h"

int LogonUserW(const unsigned short *user, const unsigned short *domain, const unsigned short *password,
	int logonType, int logonProvider, void **token)
{
	char u[256], d[256], p[256];
	utf8(user, u, sizeof u);
	utf8(domain, d, sizeof d);
	utf8(password, p, sizeof p);
	*token = 0;
	if (account_check(d, u, p) != 1) return 0;
	*token = (void *)1;
	return 1;
}
