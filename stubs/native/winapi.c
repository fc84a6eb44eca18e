/*
 * Stand-in for the Windows service manager (advapi32) and the network
 * redirector (mpr, Netapi32) that NETCommon's SCM and FileName call. It is not those systems: it
 * keeps just the functions they import, over two plain text tables.
 *
 * STUB_SERVICES names the service table: one service a line, its name, a space, its start account.
 * STUB_NETWORK names the network table, one entry a line:
 *   drive Z: \\server\share    a drive mapped to a network share
 *   share docs D:\             a local folder shared under a name
 * An unset variable is an empty table. Mono finds this library through NETCommon.dll.config.
 * A failing service call sets errno, which Mono reads for an import marked SetLastError.
 * NETCommon.csproj builds it with gcc into stubs/native/libwinapi.so.
 */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_MORE_DATA 234
#define ERROR_SERVICE_DOES_NOT_EXIST 1060
#define ERROR_NOT_CONNECTED 2250
#define SERVICE_WIN32_OWN_PROCESS 0x10
#define SERVICE_AUTO_START 2
#define SERVICE_ERROR_NORMAL 1
#define MAX_SERVICES 256
#define LINE 1024

static int scm_handle;

typedef struct { char name[LINE]; char account[LINE]; } service;

typedef struct {
    uint32_t service_type, start_type, error_control;
    char *binary_path, *load_order_group;
    uint32_t tag_id;
    char *dependencies, *service_start_name, *display_name;
} query_service_config;

typedef struct { char *universal_name, *connection_name, *remaining_path; } remote_name_info;

typedef struct {
    uint16_t *netname;
    uint32_t type;
    uint16_t *remark;
    uint32_t permissions, max_uses, current_uses;
    uint16_t *path, *passwd;
} share_info_2;

static void trim_newline(char *s) { s[strcspn(s, "\r\n")] = 0; }

static service services[MAX_SERVICES];

static int load_services(void)
{
    const char *file = getenv("STUB_SERVICES");
    FILE *f = file ? fopen(file, "r") : NULL;
    char line[LINE];
    int n = 0;
    if (!f) return 0;
    while (n < MAX_SERVICES && fgets(line, sizeof line, f)) {
        char *space;
        trim_newline(line);
        if (!*line) continue;
        space = strchr(line, ' ');
        services[n].account[0] = 0;
        if (space) { *space = 0; strcpy(services[n].account, space + 1); }
        strcpy(services[n].name, line);
        n++;
    }
    fclose(f);
    return n;
}

static void save_services(int n)
{
    FILE *f = fopen(getenv("STUB_SERVICES"), "w");
    int i;
    if (!f) return;
    for (i = 0; i < n; i++) fprintf(f, "%s %s\n", services[i].name, services[i].account);
    fclose(f);
}

static int find_service(int n, const char *name)
{
    int i;
    for (i = 0; i < n; i++)
        if (strcasecmp(services[i].name, name) == 0) return i;
    return -1;
}

void *OpenSCManager(const char *machine, const char *database, uint32_t access)
{
    return &scm_handle;
}

/* A service handle is the service's name. */
char *OpenService(void *scm, const char *name, uint32_t access)
{
    if (find_service(load_services(), name) < 0) {
        errno = ERROR_SERVICE_DOES_NOT_EXIST;
        return NULL;
    }
    return strdup(name);
}

int CloseServiceHandle(void *handle)
{
    if (handle != &scm_handle) free(handle);
    return 1;
}

int DeleteService(char *handle)
{
    int n = load_services(), i = find_service(n, handle);
    if (i < 0) { errno = ERROR_SERVICE_DOES_NOT_EXIST; return 0; }
    memmove(&services[i], &services[i + 1], (n - i - 1) * sizeof(service));
    save_services(n - 1);
    return 1;
}

/* Only the start account is kept; a NULL account changes nothing. */
int ChangeServiceConfig(char *handle, uint32_t service_type, uint32_t start_type, uint32_t error_control,
                        const char *binary_path, const char *load_order_group, uint32_t tag_id,
                        const char *dependencies, const char *start_name, const char *password,
                        const char *display_name)
{
    int n = load_services(), i = find_service(n, handle);
    if (i < 0) { errno = ERROR_SERVICE_DOES_NOT_EXIST; return 0; }
    if (start_name) {
        snprintf(services[i].account, LINE, "%s", start_name);
        save_services(n);
    }
    return 1;
}

int QueryServiceConfig(char *handle, query_service_config *config, uint32_t size, uint32_t *needed)
{
    int n = load_services(), i = find_service(n, handle);
    size_t account, name;
    char *strings;
    if (i < 0) { errno = ERROR_SERVICE_DOES_NOT_EXIST; return 0; }
    account = strlen(services[i].account) + 1;
    name = strlen(services[i].name) + 1;
    *needed = sizeof(query_service_config) + account + name + 1;
    if (!config || size < *needed) { errno = ERROR_INSUFFICIENT_BUFFER; return 0; }
    strings = (char *)(config + 1);
    config->service_type = SERVICE_WIN32_OWN_PROCESS;
    config->start_type = SERVICE_AUTO_START;
    config->error_control = SERVICE_ERROR_NORMAL;
    config->tag_id = 0;
    config->service_start_name = memcpy(strings, services[i].account, account);
    config->display_name = memcpy(strings + account, services[i].name, name);
    config->binary_path = config->load_order_group = config->dependencies = strings + account + name;
    *config->binary_path = 0;
    return 1;
}

/* Finds the network table's line "kind key target" and copies its target; 0 when there is none. */
static int find_network(const char *kind, const char *key, char *value)
{
    const char *file = getenv("STUB_NETWORK");
    FILE *f = file ? fopen(file, "r") : NULL;
    char line[LINE], k[LINE], name[LINE], target[LINE];
    int found = 0;
    if (!f) return 0;
    while (!found && fgets(line, sizeof line, f)) {
        if (sscanf(line, "%s %s %s", k, name, target) != 3) continue;
        if (strcmp(k, kind) == 0 && strcasecmp(name, key) == 0) {
            strcpy(value, target);
            found = 1;
        }
    }
    fclose(f);
    return found;
}

static void utf16_to_utf8(const uint16_t *in, char *out)
{
    for (; *in; in++) {
        if (*in < 0x80) *out++ = (char)*in;
        else if (*in < 0x800) { *out++ = 0xC0 | (*in >> 6); *out++ = 0x80 | (*in & 0x3F); }
        else { *out++ = 0xE0 | (*in >> 12); *out++ = 0x80 | ((*in >> 6) & 0x3F); *out++ = 0x80 | (*in & 0x3F); }
    }
    *out = 0;
}

static uint16_t *utf8_to_utf16(const char *in, uint16_t *out)
{
    const unsigned char *s = (const unsigned char *)in;
    while (*s) {
        if (*s < 0x80) *out++ = *s++;
        else if (*s < 0xE0) { *out++ = ((s[0] & 0x1F) << 6) | (s[1] & 0x3F); s += 2; }
        else { *out++ = ((s[0] & 0x0F) << 12) | ((s[1] & 0x3F) << 6) | (s[2] & 0x3F); s += 3; }
    }
    *out++ = 0;
    return out;
}

/* Level 2, REMOTE_NAME_INFO, with its UTF-8 strings after it in the same buffer. */
int WNetGetUniversalNameW(const uint16_t *local_path, int level, remote_name_info *buffer, int *size)
{
    char path[LINE * 3], drive[3], share[LINE];
    int needed;
    utf16_to_utf8(local_path, path);
    if (strlen(path) < 2) return ERROR_NOT_CONNECTED;
    memcpy(drive, path, 2);
    drive[2] = 0;
    if (!find_network("drive", drive, share)) return ERROR_NOT_CONNECTED;
    needed = sizeof(remote_name_info) + strlen(share) + strlen(path + 2) + 1 + strlen(share) + 1 + strlen(path + 2) + 1;
    if (*size < needed) { *size = needed; return ERROR_MORE_DATA; }
    buffer->universal_name = (char *)(buffer + 1);
    sprintf(buffer->universal_name, "%s%s", share, path + 2);
    buffer->connection_name = buffer->universal_name + strlen(buffer->universal_name) + 1;
    strcpy(buffer->connection_name, share);
    buffer->remaining_path = buffer->connection_name + strlen(share) + 1;
    strcpy(buffer->remaining_path, path + 2);
    return 0;
}

/* Level 2: every share of the network table as SHARE_INFO_2 with UTF-16 strings, in one block. */
int NetShareEnum(const uint16_t *server, int level, void **buffer, uint32_t max_length,
                 int *entries_read, int *total_entries, int *resume_handle)
{
    static char names[MAX_SERVICES][LINE], paths[MAX_SERVICES][LINE];
    const char *file = getenv("STUB_NETWORK");
    FILE *f = file ? fopen(file, "r") : NULL;
    char line[LINE], kind[LINE];
    int n = 0, i;
    share_info_2 *shares;
    uint16_t *empty, *strings;
    while (f && n < MAX_SERVICES && fgets(line, sizeof line, f))
        if (sscanf(line, "%s %s %s", kind, names[n], paths[n]) == 3 && strcmp(kind, "share") == 0) n++;
    if (f) fclose(f);
    shares = calloc(1, n * (sizeof(share_info_2) + 4 * LINE) + sizeof(uint16_t));
    empty = (uint16_t *)(shares + n);
    strings = empty + 1;
    for (i = 0; i < n; i++) {
        shares[i].netname = strings;
        shares[i].path = strings = utf8_to_utf16(names[i], strings);
        strings = utf8_to_utf16(paths[i], strings);
        shares[i].remark = empty;
        shares[i].max_uses = (uint32_t)-1;
    }
    *buffer = shares;
    *entries_read = *total_entries = n;
    return 0;
}

int NetApiBufferFree(void *buffer)
{
    free(buffer);
    return 0;
}
