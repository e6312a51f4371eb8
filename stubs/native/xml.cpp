// Stands in for the editor's XML library (tfaux::xml): an element, and the reader that checks its
// attributes.
#include "native.h"

// tfaux.xml.Element's layout here: a pointer to its attributes, each a name and then its text, as
// NUL-ended wide strings one after the other, closed by an empty name.
struct Element
{
	const char16_t* attributes;
};

static bool Equals(const char16_t* text, const WideString& str)
{
	for (uint64_t i = 0; i < str.length; i++)
	{
		if (text[i] != str.chars[i])
		{
			return false;
		}
	}
	return text[str.length] == 0;
}

static const char16_t* Next(const char16_t* text)
{
	while (*text != 0)
	{
		text++;
	}
	return text + 1;
}

// Whether the element's attribute name has the text value; the reader keeps no state here.
NATIVE bool ReadElementAttribute(void* reader, const Element* element, WideString name, WideString value)
{
	for (const char16_t* attribute = element->attributes; *attribute != 0; attribute = Next(Next(attribute)))
	{
		if (Equals(attribute, name))
		{
			return Equals(Next(attribute), value);
		}
	}
	return false;
}
