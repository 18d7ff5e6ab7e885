/* Part of the stand-ins for advapi32.dll and mpr.dll: the accounts of accounts.txt
   (lines "DOMAIN\user password") in the folder of the library that includes this. */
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

/* 1: the account is listed with this password; 0: listed with another; -1: not listed.
   Domain "." or empty matches the user alone. */
static int account_check(const char *d, const char *u, const char *p)
{
	char path[4096], line[1024];
	Dl_info info;
	FILE *f;
	int found = -1;
	if (!dladdr((void *)account_check, &info)) return -1;
	strcpy(path, info.dli_fname);
	strcpy(strrchr(path, '/') ? strrchr(path, '/') + 1 : path, "accounts.txt");
	if (!(f = fopen(path, "r"))) return -1;
	while (found != 1 && fgets(line, sizeof line, f)) {
		char *sep = strchr(line, '\\'), *pw = strchr(line, ' ');
		if (!sep || !pw || pw < sep) continue;
		*sep = *pw = 0;
		pw[strcspn(pw + 1, "\r\n") + 1] = 0;
		if (!strcasecmp(sep + 1, u) && (!*d || !strcmp(d, ".") || !strcasecmp(line, d)))
			found = !strcmp(pw + 1, p);
	}
	fclose(f);
	return found;
}
