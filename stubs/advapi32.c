/* Stand-in for advapi32.dll: LogonUserW checks DOMAIN\user and password against accounts.txt
   (lines "DOMAIN\user password") in the folder of this library; domain "." or empty matches the user alone. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>

/* UTF-16 (CharSet.Unicode) to UTF-8 */
static void utf8(const unsigned short *s, char *out, int size)
{
	int n = 0;
	for (; s && *s && n < size - 4; s++) {
		if (*s < 0x80) out[n++] = *s;
		else if (*s < 0x800) { out[n++] = 0xC0 | *s >> 6; out[n++] = 0x80 | (*s & 0x3F); }
		else { out[n++] = 0xE0 | *s >> 12; out[n++] = 0x80 | (*s >> 6 & 0x3F); out[n++] = 0x80 | (*s & 0x3F); }
	}
	out[n] = 0;
}

int LogonUserW(const unsigned short *user, const unsigned short *domain, const unsigned short *password,
	int logonType, int logonProvider, void **token)
{
	char u[256], d[256], p[256], path[4096], line[1024];
	Dl_info info;
	FILE *f;
	int ok = 0;
	utf8(user, u, sizeof u);
	utf8(domain, d, sizeof d);
	utf8(password, p, sizeof p);
	*token = 0;
	if (!dladdr((void *)LogonUserW, &info)) return 0;
	strcpy(path, info.dli_fname);
	strcpy(strrchr(path, '/') ? strrchr(path, '/') + 1 : path, "accounts.txt");
	if (!(f = fopen(path, "r"))) return 0;
	while (!ok && fgets(line, sizeof line, f)) {
		char *sep = strchr(line, '\\'), *pw = strchr(line, ' ');
		if (!sep || !pw || pw < sep) continue;
		*sep = *pw = 0;
		pw[strcspn(pw + 1, "\r\n") + 1] = 0;
		ok = !strcasecmp(sep + 1, u) && !strcmp(pw + 1, p) && (!*d || !strcmp(d, ".") || !strcasecmp(line, d));
	}
	fclose(f);
	if (ok) *token = (void *)1;
	return ok;
}
