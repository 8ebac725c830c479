/* Stand-in for the two Windows kernel32 INI functions that Form1 calls through DllImport("kernel32"):
   GetPrivateProfileString and WritePrivateProfileString, which Linux lacks. Built by the csproj with gcc
   into libkernel32.so beside the program, where Mono's DllImport finds it. Section and key names match
   without regard to case, and a backslash in the file path reads as '/'. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static char *apara(char *s)
{
    char *fim;
    while (isspace((unsigned char)*s)) s++;
    fim = s + strlen(s);
    while (fim > s && isspace((unsigned char)fim[-1])) *--fim = '\0';
    return s;
}

static FILE *abre(const char *arquivo, const char *modo)
{
    char caminho[4096], *p;
    snprintf(caminho, sizeof caminho, "%s", arquivo);
    for (p = caminho; *p; p++) if (*p == '\\') *p = '/';
    return fopen(caminho, modo);
}

/* 1 for a line "[nome]", 2 for a line "nome=valor", 0 for any other line. */
static int le_linha(char *linha, char **nome, char **valor)
{
    char *s = apara(linha), *sinal;
    if (*s == '[' && (sinal = strchr(s, ']'))) { *sinal = '\0'; *nome = apara(s + 1); return 1; }
    if (*s == ';' || !(sinal = strchr(s, '='))) return 0;
    *sinal = '\0'; *nome = apara(s); *valor = apara(sinal + 1);
    return 2;
}

/* Copies the key's value, or the default, into the buffer; returns the number of characters copied. */
int GetPrivateProfileString(const char *secao, const char *chave, const char *padrao, char *retorno, int tamanho, const char *arquivo)
{
    char linha[4096], *nome, *valor;
    const char *achado = padrao ? padrao : "";
    int naSecao = 0, tipo;
    FILE *f = abre(arquivo, "r");
    while (f && fgets(linha, sizeof linha, f)) {
        tipo = le_linha(linha, &nome, &valor);
        if (tipo == 1) naSecao = strcasecmp(nome, secao) == 0;
        else if (tipo == 2 && naSecao && strcasecmp(nome, chave) == 0) { achado = valor; break; }
    }
    snprintf(retorno, tamanho, "%s", achado);
    if (f) fclose(f);
    return (int)strlen(retorno);
}

/* Replaces the key's line or adds it at the end of its section, adding the section or the file when missing. */
long WritePrivateProfileString(const char *secao, const char *chave, const char *valor, const char *arquivo)
{
    char linha[4096], copia[4096], *nome, *v, *texto = NULL;
    size_t tamanho = 0;
    int naSecao = 0, achouSecao = 0, gravado = 0, semFim = 0, tipo;
    FILE *f = abre(arquivo, "r"), *saida = open_memstream(&texto, &tamanho);
    while (f && fgets(linha, sizeof linha, f)) {
        strcpy(copia, linha);
        tipo = le_linha(copia, &nome, &v);
        if (tipo == 1) {
            if (naSecao && !gravado) { fprintf(saida, "%s=%s\n", chave, valor); gravado = 1; }
            naSecao = strcasecmp(nome, secao) == 0;
            achouSecao |= naSecao;
        } else if (tipo == 2 && naSecao && !gravado && strcasecmp(nome, chave) == 0) {
            fprintf(saida, "%s=%s\n", chave, valor); gravado = 1;
            continue;
        }
        fputs(linha, saida);
        semFim = linha[strlen(linha) - 1] != '\n';
    }
    if (f) fclose(f);
    if (!gravado) {
        if (semFim) fputc('\n', saida);
        if (!achouSecao) fprintf(saida, "[%s]\n", secao);
        fprintf(saida, "%s=%s\n", chave, valor);
    }
    fclose(saida);
    f = abre(arquivo, "w");
    if (f) { fputs(texto, f); fclose(f); }
    free(texto);
    return f != NULL;
}
