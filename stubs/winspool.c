/*
 * Stand-in for the Windows spooler API (winspool.drv), which doesn't exist under Mono.
 * Only the seven calls CRawPrinter makes. Each document is collected in a temporary file and
 * handed to CUPS as one raw job (lp -d <printer> -o raw); a job that lp refuses, such as one for
 * a printer CUPS doesn't know, makes EndDocPrinter return FALSE.
 * Built by setup.sh into libwinspool.drv.so, which Mono's DllImport("winspool.drv") finds on
 * LD_LIBRARY_PATH.
 */
#include <fcntl.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/wait.h>
#include <unistd.h>

typedef struct { char *pDocName; char *pOutputFile; char *pDatatype; } DOC_INFO_1A;
typedef struct { char *name; FILE *doc; } printer;

int OpenPrinterA(const char *name, void **handle, void *defaults)
{
    printer *p;
    if (name == NULL || handle == NULL)
        return 0;
    p = calloc(1, sizeof(printer));
    p->name = strdup(name);
    *handle = p;
    return 1;
}

unsigned int StartDocPrinterA(void *handle, unsigned int level, DOC_INFO_1A *info)
{
    printer *p = handle;
    if (p->doc != NULL || (p->doc = tmpfile()) == NULL)
        return 0;
    return 1;
}

int StartPagePrinter(void *handle)
{
    return ((printer *)handle)->doc != NULL;
}

int WritePrinter(void *handle, const void *buf, unsigned int count, unsigned int *written)
{
    printer *p = handle;
    *written = p->doc == NULL ? 0 : fwrite(buf, 1, count, p->doc);
    return *written == count;
}

int EndPagePrinter(void *handle)
{
    return ((printer *)handle)->doc != NULL;
}

int EndDocPrinter(void *handle)
{
    printer *p = handle;
    int status = -1;
    pid_t pid;
    if (p->doc == NULL)
        return 0;
    fflush(p->doc);
    rewind(p->doc);
    pid = fork();
    if (pid == 0) {
        int null = open("/dev/null", O_WRONLY);
        dup2(fileno(p->doc), 0);
        dup2(null, 1);
        execlp("lp", "lp", "-d", p->name, "-o", "raw", (char *)NULL);
        _exit(127);
    }
    if (pid > 0)
        waitpid(pid, &status, 0);
    fclose(p->doc);
    p->doc = NULL;
    return pid > 0 && WIFEXITED(status) && WEXITSTATUS(status) == 0;
}

int ClosePrinter(void *handle)
{
    printer *p = handle;
    if (p->doc != NULL)
        fclose(p->doc);
    free(p->name);
    free(p);
    return 1;
}
