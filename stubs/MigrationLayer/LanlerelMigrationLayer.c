/* Stand-in for the maker's native LanlerelMigrationLayer.dll: converts an old installation's files into the store's XML form. */
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define PILCROW "\xC2\xB6" /* the page's '¶' separator as the marshaller hands it over (UTF-8) */
#define MAX_ERRORS 64
#define MAX_TEXT 1024

enum { OK = 0, E_READ = 1, E_CONTENT = 2, E_WRITE = 3 };

static char s_szMessage[MAX_TEXT];
static char s_aszErrors[MAX_ERRORS][MAX_TEXT];
static int s_nErrors;

static void Reset(void)
{
	s_szMessage[0] = 0;
	s_nErrors = 0;
}

/* Each error line is "message¶file", the form the page formats. */
static void AddError(const char *szFile, const char *szWhat)
{
	if (s_nErrors < MAX_ERRORS)
		snprintf(s_aszErrors[s_nErrors++], MAX_TEXT, "%s" PILCROW "%s", szWhat, szFile);
}

static short Fail(const char *szFile, short nCode)
{
	if (s_szMessage[0] == 0)
		snprintf(s_szMessage, MAX_TEXT, "%d error(s), not migrated" PILCROW "%s", s_nErrors, szFile);
	return nCode;
}

static void PutEscaped(FILE *out, const char *s)
{
	for (; *s; s++)
	{
		switch (*s)
		{
			case '&': fputs("&amp;", out); break;
			case '<': fputs("&lt;", out); break;
			case '>': fputs("&gt;", out); break;
			case '"': fputs("&quot;", out); break;
			default: fputc(*s, out); break;
		}
	}
}

static char *Trim(char *s)
{
	char *e;
	while (*s == ' ' || *s == '\t')
		s++;
	e = s + strlen(s);
	while (e > s && (e[-1] == ' ' || e[-1] == '\t' || e[-1] == '\r' || e[-1] == '\n'))
		*--e = 0;
	return s;
}

static char *ReadAll(const char *szFile)
{
	FILE *in = fopen(szFile, "rb");
	long n;
	char *p;
	if (in == NULL)
		return NULL;
	fseek(in, 0, SEEK_END);
	n = ftell(in);
	fseek(in, 0, SEEK_SET);
	p = malloc(n + 1);
	if (p != NULL)
		p[fread(p, 1, n, in)] = 0;
	fclose(in);
	return p;
}

/* An INI-style file ([section], key=value, ;comment) becomes <file>.xml:
   <subprofile name type><section name><key name>value</key></section></subprofile>. */
static short ConvertIni(const char *szFile, const char *szType)
{
	char szOut[4096], szLine[MAX_TEXT];
	char *text, *line, *next;
	int nLine = 0, fSection = 0, nErrors = s_nErrors;
	FILE *out;
	const char *name = strrchr(szFile, '/') ? strrchr(szFile, '/') + 1 : szFile;
	if ((text = ReadAll(szFile)) == NULL)
	{
		AddError(szFile, strerror(errno));
		return Fail(szFile, E_READ);
	}
	for (line = text; line != NULL && *line; line = next)
	{
		char *t;
		next = strchr(line, '\n');
		if (next != NULL)
			*next++ = 0;
		nLine++;
		t = Trim(line);
		if (*t != 0 && *t != ';' && *t != '[' && strchr(t, '=') == NULL)
		{
			snprintf(szLine, sizeof szLine, "line %d is no key=value", nLine);
			AddError(szFile, szLine);
		}
		if (next != NULL)
			next[-1] = '\n';
	}
	if (s_nErrors > nErrors)
	{
		free(text);
		return Fail(szFile, E_CONTENT);
	}
	snprintf(szOut, sizeof szOut, "%s.xml", szFile);
	if ((out = fopen(szOut, "w")) == NULL)
	{
		AddError(szOut, strerror(errno));
		free(text);
		return Fail(szFile, E_WRITE);
	}
	fputs("<subprofile name=\"", out);
	PutEscaped(out, name);
	fprintf(out, "\" type=\"%s\">\n", szType);
	for (line = strtok(text, "\n"); line != NULL; line = strtok(NULL, "\n"))
	{
		char *t = Trim(line), *eq;
		if (*t == '[')
		{
			t[strcspn(t, "]")] = 0;
			fputs(fSection ? "  </section>\n  <section name=\"" : "  <section name=\"", out);
			PutEscaped(out, Trim(t + 1));
			fputs("\">\n", out);
			fSection = 1;
		}
		else if ((eq = strchr(t, '=')) != NULL && *t != ';')
		{
			*eq = 0;
			if (!fSection)
				fputs("  <section name=\"general\">\n", out);
			fSection = 1;
			fputs("    <key name=\"", out);
			PutEscaped(out, Trim(t));
			fputs("\">", out);
			PutEscaped(out, Trim(eq + 1));
			fputs("</key>\n", out);
		}
	}
	fputs(fSection ? "  </section>\n</subprofile>\n" : "</subprofile>\n", out);
	free(text);
	return fclose(out) == 0 ? OK : Fail(szFile, E_WRITE);
}

static const char *Extension(const char *szFile)
{
	const char *dot = strrchr(szFile, '.');
	return dot != NULL && strchr(dot, '/') == NULL ? dot + 1 : "";
}

/* The stand-in opens no windows, so it needs no parent. */
short LanlerelMigrateSetParentHWnd(void *hWnd)
{
	return OK;
}

short LanlerelMigrateConfiguration(const char *szTask, int fMessagePump)
{
	Reset();
	return ConvertIni(szTask, "2do");
}

short LanlerelMigrateSubConfiguration(const char *szSubId, int fMessagePump)
{
	Reset();
	return ConvertIni(szSubId, Extension(szSubId));
}

short LanlerelMigrateCfg(const char *szCfg, int fMessagePump)
{
	Reset();
	return ConvertIni(szCfg, "cfg");
}

short LanlerelMigrateTBX(const char *szTBX, int fMessagePump)
{
	Reset();
	return ConvertIni(szTBX, "tbx");
}

/* An RGI file is XML already: it is checked and copied to <file>.xml. */
short LanlerelMigrateRGI(const char *szRGI, int fMessagePump)
{
	char szOut[4096];
	char *text;
	FILE *out;
	Reset();
	if ((text = ReadAll(szRGI)) == NULL)
	{
		AddError(szRGI, strerror(errno));
		return Fail(szRGI, E_READ);
	}
	if (*Trim(text) != '<')
	{
		AddError(szRGI, "no XML");
		free(text);
		return Fail(szRGI, E_CONTENT);
	}
	snprintf(szOut, sizeof szOut, "%s.xml", szRGI);
	if ((out = fopen(szOut, "w")) == NULL || fputs(text, out) < 0 || fclose(out) != 0)
	{
		AddError(szOut, strerror(errno));
		free(text);
		return Fail(szRGI, E_WRITE);
	}
	free(text);
	return OK;
}

/* szKeys: "a.key¶b.key¶"; every file is converted, the first failure's code is returned. */
short LanlerelMigrateKeys(const char *szKeys, int fMessagePump)
{
	char *list = strdup(szKeys), *p = list, *sep;
	short nResult = OK;
	Reset();
	while (p != NULL && *p)
	{
		short n;
		sep = strstr(p, PILCROW);
		if (sep != NULL)
			*sep = 0;
		n = ConvertIni(p, "key");
		if (nResult == OK)
			nResult = n;
		p = sep != NULL ? sep + strlen(PILCROW) : NULL;
	}
	free(list);
	return nResult;
}

/* nLine -1: the summary message, returns 1 if there is one; nLine >= 0: error line nLine, returns
   the error count. *nSize gets the size the text needs; a buffer of *nSize receives it. */
short LanlerelMigrateGetLastError(int nLine, char *szError, int *nSize)
{
	const char *s = nLine < 0 ? s_szMessage : nLine < s_nErrors ? s_aszErrors[nLine] : "";
	if (szError != NULL && *nSize > 0)
	{
		strncpy(szError, s, *nSize - 1);
		szError[*nSize - 1] = 0;
	}
	*nSize = (int)strlen(s) + 1;
	return (short)(nLine < 0 ? s_szMessage[0] != 0 : s_nErrors);
}
