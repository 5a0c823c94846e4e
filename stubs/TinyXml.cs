// Stand-in for TinyXML and its C++ wrapper ticpp: the node tree, attributes, navigation by
// value and type, attribute printing, and ticpp's reference-counted wrappers.
using System;
using System.Runtime.InteropServices;
using System.Text;

// type: 0 document, 1 element, 2 comment, 3 unknown, 4 text, 5 declaration, 6 stylesheet ref.
internal unsafe struct TiXmlNode
{
    internal TiXmlNode* parent;
    internal int type;
    internal TiXmlNode* firstChild;
    internal TiXmlNode* lastChild;
    internal sbyte* value;
    internal TiXmlNode* prev;
    internal TiXmlNode* next;
}

internal unsafe struct TiXmlAttribute
{
    internal sbyte* name;
    internal sbyte* value;
    internal TiXmlAttribute* prev;
    internal TiXmlAttribute* next;
}

internal unsafe struct TiXmlHandle
{
    internal TiXmlNode* node;
}

internal unsafe struct TiCppRCImp
{
    internal int m_count;
    internal TiXmlNode* node;
}

internal struct TiXmlDocument { }
internal struct TiXmlElement { }
internal struct TiXmlComment { }
internal struct TiXmlUnknown { }
internal struct TiXmlText { }
internal struct TiXmlDeclaration { }
internal struct TiXmlStylesheetReference { }

namespace ticpp
{
    internal unsafe struct Base
    {
        internal std.BaseVector m_spawnedWrappers;
        internal TiCppRCImp* m_impRC;
    }

    // NodeImp<T> for document, element, declaration, stylesheet reference, text and comment.
    internal unsafe struct NodeImpDocument { internal Base @base; internal TiXmlNode* m_tiXmlPointer; }
    internal unsafe struct NodeImpElement { internal Base @base; internal TiXmlNode* m_tiXmlPointer; }
    internal unsafe struct NodeImpDeclaration { internal Base @base; internal TiXmlNode* m_tiXmlPointer; }
    internal unsafe struct NodeImpStylesheetReference { internal Base @base; internal TiXmlNode* m_tiXmlPointer; }
    internal unsafe struct NodeImpText { internal Base @base; internal TiXmlNode* m_tiXmlPointer; }
    internal unsafe struct NodeImpComment { internal Base @base; internal TiXmlNode* m_tiXmlPointer; }

    internal struct Document { internal NodeImpDocument @base; }

    internal unsafe struct Attribute
    {
        internal Base @base;
        internal TiXmlAttribute* m_tiXmlPointer;
    }

    internal struct Node { }
    internal struct Element { }
    internal struct Declaration { }
    internal struct StylesheetReference { }
    internal struct Text { }
    internal struct Comment { }
}

internal unsafe partial class Module1
{
    // The first node from n on (backwards when back) whose value matches, when a value is given,
    // and that is an element, when elements is set.
    private static unsafe TiXmlNode* Seek(TiXmlNode* n, sbyte* value, bool elements, bool back)
    {
        for (; n != null; n = back ? n->prev : n->next)
        {
            if ((value == null || strcmp(n->value, value) == 0) && (!elements || n->type == 1))
                return n;
        }

        return null;
    }

    internal static unsafe TiXmlNode* TiXmlNodeFirstChildConst(TiXmlNode* a, sbyte* _value)
    {
        return Seek(a->firstChild, _value, false, false);
    }

    internal static unsafe TiXmlNode* TiXmlNodeLastChildConst(TiXmlNode* a, sbyte* _value)
    {
        return Seek(a->lastChild, _value, false, true);
    }

    internal static unsafe TiXmlNode* TiXmlNodeIterateChildrenConst(TiXmlNode* a, TiXmlNode* previous)
    {
        return previous == null ? a->firstChild : previous->next;
    }

    internal static unsafe TiXmlNode* TiXmlNodeIterateChildrenConst(TiXmlNode* a, sbyte* _value, TiXmlNode* previous)
    {
        return previous == null ? TiXmlNodeFirstChildConst(a, _value) : TiXmlNodeNextSiblingConst(previous, _value);
    }

    internal static unsafe TiXmlNode* TiXmlNodePreviousSiblingConst(TiXmlNode* a, sbyte* _value)
    {
        return Seek(a->prev, _value, false, true);
    }

    internal static unsafe TiXmlNode* TiXmlNodeNextSiblingConst(TiXmlNode* a, sbyte* _value)
    {
        return Seek(a->next, _value, false, false);
    }

    internal static unsafe TiXmlElement* TiXmlNodeNextSiblingElementConst(TiXmlNode* a)
    {
        return (TiXmlElement*)Seek(a->next, null, true, false);
    }

    internal static unsafe TiXmlElement* TiXmlNodeNextSiblingElementConst(TiXmlNode* a, sbyte* _value)
    {
        return (TiXmlElement*)Seek(a->next, _value, true, false);
    }

    internal static unsafe TiXmlElement* TiXmlNodeFirstChildElementConst(TiXmlNode* a)
    {
        return (TiXmlElement*)Seek(a->firstChild, null, true, false);
    }

    internal static unsafe TiXmlElement* TiXmlNodeFirstChildElementConst(TiXmlNode* a, sbyte* _value)
    {
        return (TiXmlElement*)Seek(a->firstChild, _value, true, false);
    }

    internal static unsafe TiXmlDocument* TiXmlNodeGetDocumentConst(TiXmlNode* a)
    {
        for (; a != null; a = a->parent)
        {
            if (a->type == 0)
                return (TiXmlDocument*)a;
        }

        return null;
    }

    internal static unsafe TiXmlAttribute* TiXmlAttributeNextConst(TiXmlAttribute* a)
    {
        return a->next;
    }

    internal static unsafe TiXmlAttribute* TiXmlAttributePreviousConst(TiXmlAttribute* a)
    {
        return a->prev;
    }

    // name="value", or name='value' when the value holds a double quote.
    internal static unsafe void TiXmlAttributePrint(TiXmlAttribute* a, _iobuf* cfile, int depth, std.BasicString* str)
    {
        string name = Marshal.PtrToStringUTF8((nint)a->name), value = Marshal.PtrToStringUTF8((nint)a->value);
        // Name and value are written exactly as stored, unlike TinyXML, which first escapes
        // characters such as &, < and quotes.
        byte[] text = Encoding.UTF8.GetBytes(value.Contains('"') ? $"{name}='{value}'" : $"{name}=\"{value}\"");
        fixed (byte* p = text)
        {
            if (cfile != null)
                Append(&cfile->_ptr, &cfile->_cnt, p, (ulong)text.Length);
            if (str != null)
                Append(&str->_Ptr, &str->_Size, p, (ulong)text.Length);
        }
    }

    private static unsafe void DeleteNode(TiXmlNode* a)
    {
        for (TiXmlNode* child = a->firstChild, next; child != null; child = next)
        {
            next = child->next;
            DeleteNode(child);
        }

        free(a->value);
        delete(a);
    }

    private static unsafe void DeleteSpawned(ticpp.Base* a)
    {
        for (ticpp.Base** wrapper = a->m_spawnedWrappers._Myfirst; wrapper != a->m_spawnedWrappers._Mylast; wrapper++)
        {
            DeleteSpawned(*wrapper);
            delete(*wrapper);
        }

        BaseVectorTidy(&a->m_spawnedWrappers);
    }

    // ~NodeImp: the last reference deletes the node tree and its count record.
    internal static unsafe void NodeImpDocumentDestruct(ticpp.NodeImpDocument* a)
    {
        TiCppRCImp* rc = a->@base.m_impRC;
        if (rc != null && --rc->m_count == 0)
        {
            DeleteNode(rc->node);
            delete(rc);
            a->@base.m_impRC = null;
            a->m_tiXmlPointer = null;
        }

        DeleteSpawned(&a->@base);
    }

    internal static unsafe void NodeImpElementDestruct(ticpp.NodeImpElement* a)
    {
        NodeImpDocumentDestruct((ticpp.NodeImpDocument*)a);
    }

    internal static unsafe void NodeImpDeclarationDestruct(ticpp.NodeImpDeclaration* a)
    {
        NodeImpDocumentDestruct((ticpp.NodeImpDocument*)a);
    }

    internal static unsafe void NodeImpStylesheetReferenceDestruct(ticpp.NodeImpStylesheetReference* a)
    {
        NodeImpDocumentDestruct((ticpp.NodeImpDocument*)a);
    }

    internal static unsafe void NodeImpTextDestruct(ticpp.NodeImpText* a)
    {
        NodeImpDocumentDestruct((ticpp.NodeImpDocument*)a);
    }

    internal static unsafe void NodeImpCommentDestruct(ticpp.NodeImpComment* a)
    {
        NodeImpDocumentDestruct((ticpp.NodeImpDocument*)a);
    }

    // A new wrapper for attribute, kept among a's spawned wrappers.
    private static unsafe ticpp.Attribute* SpawnAttribute(ticpp.Attribute* a, TiXmlAttribute* attribute, bool throwIfNoAttribute)
    {
        if (attribute == null)
        {
            // A missing attribute throws InvalidOperationException in this stub, where ticpp
            // throws its own ticpp::Exception.
            if (throwIfNoAttribute)
                throw new InvalidOperationException("No more attributes");
            return null;
        }

        ticpp.Attribute* wrapper = (ticpp.Attribute*)@new((ulong)sizeof(ticpp.Attribute));
        *wrapper = default;
        wrapper->m_tiXmlPointer = attribute;
        ticpp.Base* spawned = (ticpp.Base*)wrapper;
        BaseVectorPushBack(&a->@base.m_spawnedWrappers, &spawned);
        return wrapper;
    }

    internal static unsafe ticpp.Attribute* TicppAttributeNext(ticpp.Attribute* a, bool throwIfNoAttribute)
    {
        return SpawnAttribute(a, TiXmlAttributeNext(a->m_tiXmlPointer), throwIfNoAttribute);
    }

    internal static unsafe ticpp.Attribute* TicppAttributePrevious(ticpp.Attribute* a, bool throwIfNoAttribute)
    {
        return SpawnAttribute(a, TiXmlAttributePrevious(a->m_tiXmlPointer), throwIfNoAttribute);
    }
}
