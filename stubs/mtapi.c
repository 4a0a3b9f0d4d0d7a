/*
 * Stand-in for mtapi.dll, the handset-transfer library: a simulated handset with only the
 * functions that the program calls. Its memory is the folder named by MTAPI_HANDSET, and it is
 * connected while that folder exists. MTAPI_SECNUM, when set, is its PIN. Messages go to the
 * window given to hsOpen through PostMessage (the USER32.DLL stand-in), as the real DLL posts them.
 */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

typedef struct { char Name[48], Code[16], Career[16], Maker[16]; } PFCPHandsetList;
typedef struct { char Name[60]; int PortNum; } PFCPPortList;

enum {
	ER_PFCP_SUCCESS = 0x0000, ER_PFCP_COMERROR = 0x0005, ER_PFCP_BADCODE = 0x0007,
	ER_PFCP_FILEERROR = 0x0008, ER_PFCP_SETTING = 0x1000, ER_PFCP_STARTSEND = 0x1001,
	ER_PFCP_SENDING = 0x1002, ER_PFCP_ENDSEND = 0x1003, HS_MT_StartPutFiles = 0x0101
};
#define BLOCK 1024
#define BLOCK_USEC 2000

int PostMessage(void *hWnd, unsigned int msg, intptr_t wParam, intptr_t lParam);

static void *window;
static unsigned int message;
static int opened, started;
static volatile int running, stopping;
static pthread_t thread;
static char secnum[32];

static const char *handset(void)
{
	const char *folder = getenv("MTAPI_HANDSET");
	struct stat st;
	return folder && stat(folder, &st) == 0 && S_ISDIR(st.st_mode) ? folder : NULL;
}

static const char *handset_name(const char *folder)
{
	const char *slash = strrchr(folder, '/');
	return slash && slash[1] ? slash + 1 : folder;
}

/* LPARAM holds 32 bits, as in the 32-bit process that the real DLL runs in. */
static void post(unsigned int code, unsigned int done, unsigned int total)
{
	if (!stopping)
		PostMessage(window, message, code, (int32_t)(done | total << 16));
}

static int send_file(const char *name, const char *folder)
{
	char path[4096], buf[BLOCK];
	unsigned int blocks, done;
	size_t n;
	struct stat st;
	FILE *in = fopen(name, "rb"), *out;

	if (!in || fstat(fileno(in), &st) != 0 || S_ISDIR(st.st_mode)) {
		if (in)
			fclose(in);
		return ER_PFCP_FILEERROR;
	}
	snprintf(path, sizeof path, "%s/%s", folder, handset_name(name));
	if (!(out = fopen(path, "wb"))) {
		fclose(in);
		return ER_PFCP_COMERROR;
	}
	blocks = (st.st_size + BLOCK - 1) / BLOCK;
	post(ER_PFCP_STARTSEND, 0, blocks);
	for (done = 0; done < blocks && !stopping; done++) {
		n = fread(buf, 1, BLOCK, in);
		if (fwrite(buf, 1, n, out) != n)
			break;
		usleep(BLOCK_USEC);
		post(ER_PFCP_SENDING, done + 1, blocks);
	}
	fclose(in);
	if (fclose(out) != 0 || done < blocks)
		return ER_PFCP_COMERROR;
	post(ER_PFCP_ENDSEND, blocks, blocks);
	return ER_PFCP_SUCCESS;
}

static void *transfer(void *list)
{
	const char *folder = getenv("MTAPI_HANDSET"), *pin = getenv("MTAPI_SECNUM");
	char *name, *rest;
	int result = ER_PFCP_SUCCESS;

	post(ER_PFCP_SETTING, 0, 0);
	if (pin && strcmp(pin, secnum) != 0)
		result = ER_PFCP_BADCODE;
	for (name = strtok_r(list, "\n", &rest); name && result == ER_PFCP_SUCCESS; name = strtok_r(NULL, "\n", &rest))
		result = send_file(name, folder);
	post(result, 0, 0);
	free(list);
	running = 0;
	return NULL;
}

static void stop_transfer(void)
{
	if (started) {
		stopping = 1;
		pthread_join(thread, NULL);
		started = stopping = 0;
	}
}

int mtGetDLLVersion(void)
{
	return 950;
}

int mtGetAutoDetectInfo(PFCPPortList *port, PFCPHandsetList *phone)
{
	const char *folder = handset();
	memset(port, 0, sizeof *port);
	memset(phone, 0, sizeof *phone);
	if (!folder)
		return 0;
	strcpy(port->Name, "USB");
	port->PortNum = 1;
	snprintf(phone->Name, sizeof phone->Name, "%s", handset_name(folder));
	strcpy(phone->Code, "FOLDER");
	strcpy(phone->Career, "stand-in");
	strcpy(phone->Maker, "stubs");
	return 1;
}

int mtSetHandset(PFCPHandsetList *phone)
{
	const char *folder = handset();
	return folder && strncmp(phone->Name, handset_name(folder), sizeof phone->Name - 1) == 0;
}

int hsOpen(void *hWnd, unsigned int wmID)
{
	window = hWnd;
	message = wmID;
	secnum[0] = '\0';
	return opened = 1;
}

int hsSetComState(int port, int speed, int timeout)
{
	return opened;
}

int hsNeedSecNumE(int func)
{
	return getenv("MTAPI_SECNUM") != NULL;
}

int hsSetSecNumEx(int number, int length)
{
	snprintf(secnum, sizeof secnum, "%0*d", length, number);
	return 1;
}

int hsCanUseFunctionE(int func)
{
	return func == HS_MT_StartPutFiles;
}

int hsSetPictureSize(int width, int height, int size, unsigned int flag)
{
	fprintf(stderr, "hsSetPictureSize: width %d, height %d, size %d, flag %u\n", width, height, size, flag);
	return 1;
}

int hsStartPutFiles(const char *list)
{
	if (!opened || !handset() || !list || !*list)
		return 0;
	stop_transfer();
	running = 1;
	if (pthread_create(&thread, NULL, transfer, strdup(list)) != 0)
		return running = 0;
	return started = 1;
}

int hsIsConnect(void)
{
	return running;
}

int hsCloseConnection(void)
{
	stop_transfer();
	return 1;
}

int hsClose(void)
{
	stop_transfer();
	opened = 0;
	return 1;
}
