// Stands in for the C runtime's shut-down: _cexit flushes the C streams.
#include "native.h"

#include <cstdio>

NATIVE void _cexit()
{
	std::fflush(nullptr);
}
