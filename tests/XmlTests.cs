/*
 * Exercises the TinyXML navigation and attribute printing routines and the ticpp wrapper,
 * reference count and auto pointer routines on hand-built node trees, calling them directly on raw
 * pointers. Each test links its nodes and attributes by hand through the Helpers allocators, calls
 * the routines and asserts on the returned pointers, the counts and the printed text. The second
 * test's document teardown depends on the reference count having been raised to two beforehand, so
 * those steps must stay in order.
 */
using std;
using Xunit;
using static Helpers;

public unsafe class XmlTests
{
    [Fact]
    public void TinyXmlNavigatesByValueAndTypeAndPrintsAttributes()
    {
        // Node links each new node under its parent. The type number decides whether the
        // element-only lookups see the node.
        TiXmlNode* doc = Node(null, 0, "doc");
        TiXmlNode* root = Node(doc, 1, "root");
        // The type-2 node shares the name "item", so name lookups find it first while element
        // lookups below skip it.
        TiXmlNode* comment = Node(root, 2, "item");
        TiXmlNode* a = Node(root, 1, "item");
        TiXmlNode* b = Node(root, 1, "other");
        TiXmlNode* c = Node(root, 1, "item");
        sbyte* item = U8("item");

        Assert.True(TiXmlNodeFirstChild(root, item) == comment && TiXmlNodeLastChild(root, item) == c);
        // The asserts show that named sibling lookups skip the differently named node b but still
        // reach the type-2 node.
        Assert.True(TiXmlNodeNextSibling(a, item) == c && TiXmlNodePreviousSibling(c, item) == a && TiXmlNodePreviousSibling(a, item) == comment);
        Assert.True(TiXmlNodeFirstChildElement(root) == a && TiXmlNodeFirstChildElement(root, item) == a && TiXmlNodeNextSiblingElement(a) == b && TiXmlNodeNextSiblingElement(a, item) == c && TiXmlNodeNextSiblingElement(c) == null);
        // With a null previous child, iteration returns the first child. Otherwise it returns the
        // next sibling, filtered by name when one is given.
        Assert.True(TiXmlNodeIterateChildren(root, null) == comment && TiXmlNodeIterateChildren(root, comment) == a && TiXmlNodeIterateChildren(root, item, a) == c && TiXmlNodeIterateChildren(root, item, c) == null);
        // The document is found by walking up from c. A parentless type-1 node gives null.
        Assert.True(TiXmlNodeGetDocument(c) == doc && TiXmlNodeGetDocument(Node(null, 1, "loose")) == null);

        TiXmlAttribute* first = New<TiXmlAttribute>(), second = New<TiXmlAttribute>();
        first->next = second;
        second->prev = first;
        Assert.True(TiXmlAttributeNext(first) == second && TiXmlAttributeNext(second) == null && TiXmlAttributePrevious(second) == first && TiXmlAttributePrevious(first) == null);

        first->name = U8("n");
        first->value = U8("v");
        second->name = U8("q");
        second->value = U8("va\"lue");
        _iobuf* file = New<_iobuf>();
        BasicString* str = New<BasicString>();
        // When the string argument is given, the text goes both to the string and to the file.
        TiXmlAttributePrint(first, file, 0, str);
        TiXmlAttributePrint(second, file, 0);
        // A value that contains a double quote is wrapped in single quotes instead.
        Assert.Equal("n=\"v\"q='va\"lue'", Text(file->_ptr, file->_cnt));
        Assert.Equal("n=\"v\"", Text(str->_Ptr, str->_Size));
    }

    [Fact]
    public void TicppWrapsAttributesCountsReferencesAndFreesDocuments()
    {
        TiXmlAttribute* first = New<TiXmlAttribute>(), second = New<TiXmlAttribute>();
        first->next = second;
        second->prev = first;
        ticpp.Attribute* wrapper = New<ticpp.Attribute>();
        wrapper->m_tiXmlPointer = first;
        ticpp.Attribute* next, previous, end;
        // Each neighbour step spawns a new wrapper that the source wrapper records. It returns
        // null when no neighbour exists.
        TicppAttributeIterateNext(wrapper, null, &next);
        TicppAttributeIteratePrevious(wrapper, null, &previous);
        TicppAttributeIterateNext(next, null, &end);
        Assert.True(next->m_tiXmlPointer == second && previous == null && end == null);
        Assert.True(wrapper->@base.m_spawnedWrappers._Myfirst[0] == (ticpp.Base*)next && wrapper->@base.m_spawnedWrappers._Mylast == wrapper->@base.m_spawnedWrappers._Myfirst + 1);
        TicppAttributeIteratePrevious(next, null, &previous);
        Assert.True(previous->m_tiXmlPointer == first);

        TiCppRCImp* rc = New<TiCppRCImp>();
        TiCppRCImpInitRef(rc);
        TiCppRCImpIncRef(rc);
        Assert.Equal(2, rc->m_count);

        // These checks only compare this pointer and never dereference it.
        ticpp.Node* node = (ticpp.Node*)New<long>();
        NodeAutoPtr* holder = New<NodeAutoPtr>(), other = New<NodeAutoPtr>();
        NodeAutoPtrConstruct(holder, node);
        // Assigning moves ownership, so holder is left null.
        NodeAutoPtrAssign(other, holder);
        Assert.True(NodeAutoPtrGet(holder) == null && NodeAutoPtrArrow(other) == node);
        Assert.True(NodeAutoPtrRelease(other) == node && NodeAutoPtrGet(other) == null);

        rc->node = Node(null, 0, "doc");
        Node(rc->node, 1, "root");
        ticpp.Document* document = New<ticpp.Document>();
        document->@base.@base.m_impRC = rc;
        document->@base.m_tiXmlPointer = rc->node;
        ticpp.Base* spawned = (ticpp.Base*)New<ticpp.Attribute>();
        BaseVectorPushBack(&document->@base.@base.m_spawnedWrappers, &spawned);
        // With the count at two, the first destruct drops it to one and frees the spawned wrappers
        // but keeps m_impRC.
        TicppDocumentDestruct(document);
        Assert.True(document->@base.@base.m_impRC == rc && rc->m_count == 1 && document->@base.@base.m_spawnedWrappers._Myfirst == null);
        // The second destruct releases the last reference and clears both pointers.
        TicppDocumentDestruct(document);
        Assert.True(document->@base.@base.m_impRC == null && document->@base.m_tiXmlPointer == null);
    }
}
