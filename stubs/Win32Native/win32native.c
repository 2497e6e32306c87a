/*
 * Stand-in, for Mono on Linux only, for the Windows entry points that ScenarioEditor.exe (008_SimMan)
 * reaches on its jobs: kernel32 GetSystemDefaultLCID, user32 MessageBeep, RegisterWindowMessage and
 * FindWindow, and the product's WmCpyDta.dll,
 * which on Windows hands the layout dialog's result to the window that started it as WM_COPYDATA.
 * ScenarioEditor.exe.config maps those DLL names to this library (dllmap); the build compiles it next to
 * the exe. There is no window to reach here, so a WM_COPYDATA send is written to standard error.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* Windows locale ids of the locale names most often set; any other locale, and C/POSIX, is invariant. */
static const struct { const char *name; int lcid; } locales[] = {
    { "en_US", 0x0409 }, { "en_GB", 0x0809 }, { "de_DE", 0x0407 }, { "fr_FR", 0x040C },
    { "es_ES", 0x0C0A }, { "it_IT", 0x0410 }, { "nb_NO", 0x0414 }, { "nl_NL", 0x0413 },
    { "pt_BR", 0x0416 }, { "ja_JP", 0x0411 }, { "zh_CN", 0x0804 }, { "ko_KR", 0x0412 },
};

int GetSystemDefaultLCID(void)
{
    const char *locale = getenv("LC_ALL");
    size_t i;
    if (locale == NULL || *locale == '\0')
        locale = getenv("LANG");
    if (locale != NULL)
        for (i = 0; i < sizeof locales / sizeof locales[0]; i++)
            if (strncmp(locale, locales[i].name, strlen(locales[i].name)) == 0)
                return locales[i].lcid;
    return 0x007F;
}

int MessageBeep(unsigned int sound)
{
    (void)sound;
    return 1;
}

/* One message id per distinct name, from 0xC000 up as on Windows; the table lives in this process only. */
static char *messageNames[256];
static unsigned int messageCount = 0;

unsigned int RegisterWindowMessage(const char *name)
{
    unsigned int i;
    for (i = 0; i < messageCount; i++)
        if (strcmp(messageNames[i], name) == 0)
            return 0xC000 + i;
    if (messageCount == sizeof messageNames / sizeof messageNames[0])
        return 0;
    messageNames[messageCount] = strdup(name);
    return 0xC000 + messageCount++;
}

/* There are no native top-level windows to search here: no window is found. */
int FindWindow(const char *className, const char *title)
{
    (void)className;
    (void)title;
    return 0;
}

static char encrypt = 0;

void WmCpyDta_SetEncrypt(char c)
{
    encrypt = c;
}

int WmCpyDta_SendMessage_sTagData(int receiver, int sender, const char *tag, const char *data)
{
    fprintf(stderr, "WM_COPYDATA receiver=%d sender=%d encrypt=%c tag=%s data=%s\n",
            receiver, sender, encrypt ? encrypt : '-', tag ? tag : "", data ? data : "");
    fflush(stderr);
    return 1;
}
