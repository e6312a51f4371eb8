// Stands in for ATL's string and the C++ library's wide string, as the managed half uses them.
#include "native.h"

#include <cstddef>
#include <cstdlib>
#include <cstring>

// ATL.CStringT holds a pointer to its characters, which end with a NUL; their count stands before
// them.
struct StringData
{
	int length;
	char16_t chars[1];
};

static StringData* DataOf(void* str)
{
	char* chars = *static_cast<char**>(str);
	return reinterpret_cast<StringData*>(chars - offsetof(StringData, chars));
}

NATIVE void* StringConstructChars(void* str, const char16_t* text, int length)
{
	StringData* data = static_cast<StringData*>(std::malloc(offsetof(StringData, chars) + sizeof(char16_t) * (length + 1)));
	data->length = length;
	std::memcpy(data->chars, text, sizeof(char16_t) * length);
	data->chars[length] = 0;
	*static_cast<char16_t**>(str) = data->chars;
	return str;
}

NATIVE void StringDestroy(void* str)
{
	std::free(DataOf(str));
	*static_cast<char16_t**>(str) = nullptr;
}

NATIVE int GetNativeStringLength(void* str)
{
	return DataOf(str)->length;
}

NATIVE char16_t* GetNativeStringChars(void* str)
{
	return *static_cast<char16_t**>(str);
}

// A wide string owns a copy of its characters, with a NUL after them; a zeroed one is empty.
NATIVE WideString* WideStringAssign(WideString* str, const char16_t* text, uint64_t length)
{
	char16_t* chars = static_cast<char16_t*>(std::malloc(sizeof(char16_t) * (length + 1)));
	std::memcpy(chars, text, sizeof(char16_t) * length);
	chars[length] = 0;
	std::free(str->chars);
	str->chars = chars;
	str->length = length;
	return str;
}

NATIVE char16_t* WideStringChars(WideString* str)
{
	return str->chars;
}

NATIVE uint64_t WideStringLength(WideString* str)
{
	return str->length;
}

// The first ch in the NUL-ended text, or null; a NUL ch finds the end.
NATIVE char16_t* NativeFindChar(char16_t* text, char16_t ch)
{
	for (;; text++)
	{
		if (*text == ch)
		{
			return text;
		}
		if (*text == 0)
		{
			return nullptr;
		}
	}
}
