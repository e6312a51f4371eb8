// Stands in for the editor's log library. A severity is on from the level that the environment
// variable TFLOG_LEVEL names (0 Debug, 1 Info, 2 Warning, 3 Error; Warning by default) up, and each
// entry is one line "severity: text", appended to the file that TFLOG_FILE names, or to stderr.
#include "native.h"

#include <codecvt>
#include <cstdio>
#include <cstdlib>
#include <locale>
#include <string>

static const char* const severityNames[] = { "Debug", "Info", "Warning", "Error" };

NATIVE bool TFLog_IsSeverityEnabled(int severity)
{
	const char* level = std::getenv("TFLOG_LEVEL");
	return severity >= (level != nullptr ? std::atoi(level) : 2);
}

NATIVE void TFLog_ForceWriteW(int severity, const char16_t* text, uint64_t length)
{
	// Text that isn't valid UTF-16 is written as "?".
	std::string line = std::wstring_convert<std::codecvt_utf8_utf16<char16_t>, char16_t>("?").to_bytes(text, text + length);
	const char* path = std::getenv("TFLOG_FILE");
	FILE* file = path != nullptr ? std::fopen(path, "a") : nullptr;
	FILE* target = file != nullptr ? file : stderr;
	std::fprintf(target, "%s: ", severityNames[severity]);
	std::fwrite(line.data(), 1, line.size(), target);
	std::fputc('\n', target);
	if (file != nullptr)
	{
		std::fclose(file);
	}
}
