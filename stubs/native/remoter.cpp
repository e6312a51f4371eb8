// Stands in for the macro remoter, which links the editor to the CAD system. No CAD system is
// reached: the stand-in records whether the link is up, and logs it at Info.
#include "native.h"

#include <string>

static bool linked;

static void Record(bool up, const std::u16string& text)
{
	linked = up;
	if (TFLog_IsSeverityEnabled(1))
	{
		TFLog_ForceWriteW(1, text.data(), text.size());
	}
}

NATIVE void TFlexMacroRemoterInitialize()
{
	Record(true, u"macro remoter: link up");
}

NATIVE void TFlexMacroRemoterTerminate()
{
	Record(false, u"macro remoter: link down");
}
