// Stands in for MFC's class records and the editor's form design document, as far as the managed
// half reads them.
#include "native.h"

// CFormDesignDocument's layout here: the id of its form designer.
struct CFormDesignDocument
{
	int designerId;
};

NATIVE int GetDesignerId(CFormDesignDocument* document)
{
	return document->designerId;
}

NATIVE void DesignDocumentSetDesignerId(CFormDesignDocument* document, int designerId)
{
	document->designerId = designerId;
}

// A runtime-class record begins with the class's name.
struct CRuntimeClass
{
	const char* className;
};

static const CRuntimeClass dialogClass = { "CDialog" };

NATIVE const CRuntimeClass* GetDialogRuntimeClass()
{
	return &dialogClass;
}

// A message map: the base class's map and the entries, closed by an empty one.
struct AFX_MSGMAP_ENTRY
{
	unsigned message;
	unsigned code;
	unsigned id;
	unsigned lastId;
	uintptr_t signature;
	void* handler;
};

struct AFX_MSGMAP
{
	const AFX_MSGMAP* (*getBaseMap)();
	const AFX_MSGMAP_ENTRY* entries;
};

static const AFX_MSGMAP_ENTRY projectPropsEntries[] = { { 0, 0, 0, 0, 0, nullptr } };

static const AFX_MSGMAP projectPropsMap = { nullptr, projectPropsEntries };

// CProjectPropsDlg's message map.
NATIVE const AFX_MSGMAP* GetProjectPropsDlgMessageMap()
{
	return &projectPropsMap;
}
