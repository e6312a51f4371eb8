// Stands in for the Windows API that the managed half imports from KERNEL32, USER32 and ADVAPI32:
// pointer encoding, registered window messages and registry keys.
#include "native.h"

#include <map>
#include <mutex>
#include <random>
#include <set>
#include <string>

static std::mutex guard;

// A pointer is encoded with a secret of this process, and decoded with the same one.
static uintptr_t Secret()
{
	static const uintptr_t secret = (uintptr_t(std::random_device()()) << 32) | std::random_device()() | 1;
	return secret;
}

NATIVE void* EncodePointer(void* pointer)
{
	return reinterpret_cast<void*>(reinterpret_cast<uintptr_t>(pointer) ^ Secret());
}

NATIVE void* DecodePointer(void* pointer)
{
	return reinterpret_cast<void*>(reinterpret_cast<uintptr_t>(pointer) ^ Secret());
}

// Each distinct name gets its own id, from 0xC000 up; the same name, the same id.
NATIVE unsigned RegisterWindowMessageW(const char16_t* name)
{
	static std::map<std::u16string, unsigned> messages;
	std::lock_guard<std::mutex> lock(guard);
	return messages.emplace(name, 0xC000 + messages.size()).first->second;
}

// A registry whose every key opens: a key opens under a root key (HKEY_CLASSES_ROOT and the others
// from 0x80000000, in a handle's low 32 bits, as the headers sign-extend them) or under an open key,
// and gets a new handle, which RegCloseKey takes back. Errors: 6, an unknown handle.
static std::set<uintptr_t> openKeys;
static uintptr_t nextKey = 0x1000;

NATIVE int RegOpenKeyExW(void* key, const char16_t* subKey, unsigned options, unsigned access, void** result)
{
	std::lock_guard<std::mutex> lock(guard);
	uintptr_t parent = reinterpret_cast<uintptr_t>(key);
	if ((uint32_t(parent) < 0x80000000 || uint32_t(parent) > 0x80000006) && openKeys.count(parent) == 0)
	{
		return 6;
	}
	openKeys.insert(nextKey);
	*result = reinterpret_cast<void*>(nextKey++);
	return 0;
}

NATIVE int RegCloseKey(void* key)
{
	std::lock_guard<std::mutex> lock(guard);
	return openKeys.erase(reinterpret_cast<uintptr_t>(key)) != 0 ? 0 : 6;
}
