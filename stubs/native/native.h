// The native stand-in's shared declarations. The stand-in is one shared library that serves, in
// place of the editor's native half (which can't run here), the natives that the managed half
// calls; each file says which part it stands in for.
#pragma once

#include <cstdint>

#define NATIVE extern "C" __attribute__((visibility("default")))

// std.wstring: a wide string, its characters and their count.
struct WideString
{
	char16_t* chars;
	uint64_t length;
};

NATIVE bool TFLog_IsSeverityEnabled(int severity);
NATIVE void TFLog_ForceWriteW(int severity, const char16_t* text, uint64_t length);
