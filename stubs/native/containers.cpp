// Stands in for the C++ library's allocation, its map and its node holders, as the managed half
// uses them.
#include "native.h"

#include <new>

NATIVE void* NativeNew(uint64_t size)
{
	return ::operator new(size);
}

NATIVE void NativeDelete(void* memory, uint64_t size)
{
	::operator delete(memory, size);
}

// A std.map, destroyed as its base std._Tree, is a tree: its head node and its size. The head's
// parent is the root, and a child link that points at the head means no child.
struct TreeNode
{
	TreeNode* left;
	TreeNode* parent;
	TreeNode* right;
};

struct Tree
{
	TreeNode* head;
	uint64_t size;
};

NATIVE Tree* ProjectMapConstruct(Tree* map)
{
	TreeNode* head = new TreeNode;
	head->left = head;
	head->parent = head;
	head->right = head;
	map->head = head;
	map->size = 0;
	return map;
}

static void DestroyNodes(TreeNode* node, TreeNode* head)
{
	while (node != head)
	{
		DestroyNodes(node->right, head);
		TreeNode* left = node->left;
		::operator delete(node);
		node = left;
	}
}

NATIVE void TreeDestroy(Tree* tree)
{
	DestroyNodes(tree->head->parent, tree->head);
	delete tree->head;
	tree->head = nullptr;
	tree->size = 0;
}

// An iterator (std.SlotN8) holds its node; a node holder (std.SlotA16) holds a node, made with
// NativeNew, and the container it is for.
struct NodeHolder
{
	void* node;
	void* container;
};

NATIVE void** NodeIteratorConstruct(void** iterator, void* node, void* container)
{
	*iterator = node;
	return iterator;
}

NATIVE void NodeHolderDestroy(NodeHolder* holder)
{
	::operator delete(holder->node);
	holder->node = nullptr;
}
