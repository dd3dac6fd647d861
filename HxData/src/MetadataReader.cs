using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
internal sealed partial class MetadataReader : IDisposable
{
    const int Undefined = 0;

    BinaryReader reader;
    Hashtable typeOffsets;
    ArrayList elements, assemblies, strings;
    
    /// <summary>
    /// Lookup tables for IL opcodes, indexed by the opcode's last byte, so an instruction can be
    /// decoded from its raw bytes.
    /// </summary>
    static readonly OpCode[] singleByteOpCodes = new OpCode[256];
    static readonly OpCode[] doubleByteOpCodes = new OpCode[256];
    static MetadataReader()
    {
        FieldInfo[] fields = typeof(OpCodes).GetFields(BindingFlags.Static | BindingFlags.Public);
        for (int i = 0; i < fields.Length; i++)
        {
            var code = (OpCode)fields[i].GetValue(null);
            // OpCode.Value is a short, so two-byte opcodes are negative; the ushort cast turns
            // them into 0xFExx so the prefix test below works.
            var value = (ushort)code.Value;
            if (value < 256)
            {
                singleByteOpCodes[value] = code;
            }
            else if ((value & 0xFF00) == 0xFE00)
            {
                // Two-byte opcodes all start with 0xFE, so only the second byte is needed as the
                // index.
                doubleByteOpCodes[value & 255] = code;
            }
        }
    }
    public MetadataReader(Stream stream)
    {
        // The encoding throws on malformed UTF-8 instead of silently substituting characters.
        reader = new BinaryReader(stream, new UTF8Encoding(false, true));
        strings = new ArrayList();
        assemblies = new ArrayList();
        elements = new ArrayList();
        // Slot 0 stays null, so element token 0 resolves to null and stored tokens are one higher
        // than their position in the table.
        elements.Add(null);
        typeOffsets = new Hashtable();
        if (reader.ReadUInt32() != 48826u || !ReadDirectory())
        {
            throw new InvalidOperationException();
        }
    }
    ~MetadataReader()
    {
        Dispose(false);
    }
    public void Dispose()
    {
        Dispose(true);
        // The finalizer is suppressed so cleanup does not run a second time after an explicit
        // Dispose.
        GC.SuppressFinalize(this);
    }
    /// <summary>
    /// The reads below must follow the on-disk order exactly; one field read out of order misaligns
    /// everything after it.
    /// </summary>
    public CacheEntry LoadTypeDefinition(string name)
    {
        object offset = typeOffsets[name];
        if (offset == null)
        {
            throw new ArgumentException(StringTable.Get(112497));
        }
        int size;
        reader.BaseStream.Seek((long)offset, SeekOrigin.Begin);
        // The name stored at the offset must match the lookup key, which catches an offset that
        // points at the wrong record.
        if (GetString(ReadCompressedInt(out size)) != name)
        {
            throw new InvalidOperationException();
        }
        var entry = new CacheEntry(name);
        ReadSectionBody(entry);
        entry.Attributes = reader.ReadUInt16();
        entry.Flags = reader.ReadUInt16();
        int localCount = ReadCompressedInt(out size);
        CheckCount(localCount, 1);
        entry.Locals = new Element[localCount];
        for (int i = 0; i < localCount; i++)
        {
            entry.Locals[i] = ReadElement();
        }
        int instructionCount = ReadCompressedInt(out size);
        CheckCount(instructionCount, 1);
        var instructions = new Instruction[instructionCount];
        for (int i = 0; i < instructionCount; i++)
        {
            instructions[i] = ReadInstruction();
        }
        entry.Instructions = instructions;
        int stateCount = ReadCompressedInt(out size);
        CheckCount(stateCount, 1);
        var states = new TokenState[stateCount];
        for (int i = 0; i < stateCount; i++)
        {
            states[i] = ReadTokenState(entry.HasWideStates);
        }
        entry.TokenStates = states;
        return entry;
    }
    private Section ReadSection()
    {
        int size;
        var section = new Section(GetString(ReadCompressedInt(out size)));
        ReadSectionBody(section);
        return section;
    }
    /// <summary>
    /// SecondaryItems are present in the stream only when IsVisible is true; reading them
    /// unconditionally would shift every following field.
    /// </summary>
    private void ReadSectionBody(Section section)
    {
        ((NamedMember)section).DeclaringType = ReadElement();
        section.Owner = ReadElement();
        section.PrimaryItems = ReadElements();
        section.State = reader.ReadByte();
        if (section.IsVisible)
        {
            section.SecondaryItems = ReadElements();
        }
    }
    /// <summary>
    /// A leading tag byte selects the token form: 0 element, 1 field reference, 2 section.
    /// </summary>
    private object ReadToken()
    {
        int kind = reader.ReadByte();
        switch (kind)
        {
            case 0:
                return ReadElement();
            case 1:
                return ReadFieldReference();
            case 2:
                return ReadSection();
            default:
                throw new NotSupportedException(StringTable.Get(112515));
        }
    }
    private Element[] ReadElements()
    {
        int size;
        int count = ReadCompressedInt(out size);
        CheckCount(count, 1);
        var items = new Element[count];
        for (int i = 0; i < count; i++)
        {
            items[i] = ReadElement();
        }
        return items;
    }
    private TokenState ReadTokenState(bool extended)
    {
        var state = new TokenState();
        int size;
        state.StartIndex = reader.ReadByte();
        state.EndIndex = ReadCompressedInt(out size);
        state.Width = ReadCompressedInt(out size);
        state.Height = ReadCompressedInt(out size);
        state.Depth = ReadCompressedInt(out size);
        state.Target = ReadElement();
        state.Priority = ReadCompressedInt(out size);
        return state;
    }
    private int[] ReadSwitchTargets()
    {
        // The count is read as a 32-bit unsigned value into a long, so values above int.MaxValue
        // stay positive and are then rejected by CheckCount.
        long count = reader.ReadUInt32();
        CheckCount(count, 4);
        var targets = new int[count];
        for (long i = 0; i < count; i++)
        {
            targets[i] = reader.ReadInt32();
        }
        return targets;
    }
    private NativeSignature ReadSignature()
    {
        var signature = new NativeSignature();
        signature.ReturnType = ReadElement();
        signature.ParameterTypes = ReadElements();
        signature.CallingConvention = (CallingConvention)reader.ReadInt32();
        return signature;
    }
    private Element ReadElement()
    {
        int size;
        return GetElement(ReadCompressedInt(out size));
    }
    private FieldReference ReadFieldReference()
    {
        int size;
        var field = new FieldReference(GetString(ReadCompressedInt(out size)));
        field.DeclaringType = ReadElement();
        return field;
    }
    /// <summary>
    /// The trailer marker is searched backwards in 4-byte steps over the last 25 positions; step 1
    /// seeks to Length-4, step 3 to Length-12.
    /// </summary>
    private bool ReadDirectory()
    {
        int step = 0;
        while (true)
        {
            step++;
            if (step > 25)
            {
                return false;
            }
            reader.BaseStream.Seek((long)(-4 * step), SeekOrigin.End);
            if (reader.ReadUInt32() == 16826042u)
            {
                break;
            }
        }
        int major = reader.ReadByte();
        int minor = reader.ReadByte();
        // Only format version 1.0 is accepted, and the next two bytes are skipped.
        if (major != 1 || minor != 0)
        {
            return false;
        }
        reader.ReadByte();
        reader.ReadByte();
        long typeDirectoryOffset = reader.ReadInt64();
        long elementTableOffset = reader.ReadInt64();
        long assemblyTableOffset = reader.ReadInt64();
        long stringTableOffset = reader.ReadInt64();
        // The tables load in dependency order: assemblies name themselves by string index,
        // elements use strings and assemblies, and the type directory uses strings.
        if (!ReadStrings(stringTableOffset))
        {
            return false;
        }
        if (!ReadAssemblies(assemblyTableOffset))
        {
            return false;
        }
        if (!ReadElementTable(elementTableOffset))
        {
            return false;
        }
        return ReadTypeDirectory(typeDirectoryOffset);
    }
    private bool ReadStrings(long offset)
    {
        reader.BaseStream.Seek(offset, SeekOrigin.Begin);
        if (reader.ReadUInt32() != 33799866u)
        {
            return false;
        }
        int size;
        int count = ReadCompressedInt(out size);
        for (int i = 0; i < count; i++)
        {
            strings.Add(reader.ReadString());
        }
        return true;
    }
    private bool ReadAssemblies(long offset)
    {
        reader.BaseStream.Seek(offset, SeekOrigin.Begin);
        if (reader.ReadUInt32() != 33668794u)
        {
            return false;
        }
        int size;
        int count = ReadCompressedInt(out size);
        for (int i = 0; i < count; i++)
        {
            var assembly = new AssemblyReference(GetString(ReadCompressedInt(out size)));
            assemblies.Add(assembly);
        }
        return true;
    }
    /// <summary>
    /// The entry count here is a plain Int32, not a compressed int. Entries refer to earlier
    /// entries by token; only generic arguments may point forward.
    /// </summary>
    private bool ReadElementTable(long offset)
    {
        reader.BaseStream.Seek(offset, SeekOrigin.Begin);
        if (reader.ReadUInt32() != 33734330u)
        {
            return false;
        }
        var pending = new Hashtable();
        int count = reader.ReadInt32();
        int size;
        for (int index = 0; index < count; index++)
        {
            Element element = null;
            int kind = reader.ReadByte();
            try
            {
                switch (kind)
                {
                    case 0:
                        element = new Element(GetString(ReadCompressedInt(out size)));
                        element.Scope = GetAssembly(ReadCompressedInt(out size));
                        ((NamedMember)element).DeclaringType = GetElement(ReadCompressedInt(out size));
                        break;
                    case 1:
                        {
                            var generic = new GenericInstanceType(GetElement(ReadCompressedInt(out size)));
                            int argumentCount = ReadCompressedInt(out size);
                            var unresolved = new ArrayList();
                            if (argumentCount > 0)
                            {
                                CheckCount(argumentCount, 1);
                                var arguments = new Element[argumentCount];
                                for (int i = 0; i < argumentCount; i++)
                                {
                                    int token = ReadCompressedInt(out size);
                                    // A token below elements.Count is already loaded. For example,
                                    // after 5 entries Count is 6 (including the null slot), so
                                    // tokens 0 to 5 resolve now and 6 or more are deferred.
                                    if (token < elements.Count)
                                    {
                                        arguments[i] = GetElement(token);
                                    }
                                    else
                                    {
                                        unresolved.Add(new PendingReference(i, token));
                                    }
                                }
                                generic.Arguments = arguments;
                                // The array is stored with null gaps, and those gaps are filled
                                // once the whole table is read.
                                if (unresolved.Count > 0)
                                {
                                    pending.Add(generic, unresolved);
                                }
                            }
                            element = generic;
                            break;
                        }
                    case 2:
                        element = new PinnedType(GetElement(ReadCompressedInt(out size)));
                        break;
                    case 3:
                        element = new IndexedNode(GetElement(ReadCompressedInt(out size)), ReadCompressedInt(out size));
                        break;
                    case 4:
                        element = new NativeMethodDescriptor(GetElement(ReadCompressedInt(out size)));
                        break;
                    default:
                        throw new InvalidOperationException();
                }
                elements.Add(element);
            }
            catch (Exception ex)
            {
                // Any failure is rethrown with the entry index, its kind and, if the element was
                // already built, its name.
                throw new InvalidOperationException(string.Format(StringTable.Get(112529), index, kind, element != null ? ((NamedMember)element).DisplayName : StringTable.Get(112587)), ex);
            }
        }
        foreach (DictionaryEntry entry in pending)
        {
            var target = (GenericInstanceType)entry.Key;
            foreach (PendingReference reference in (ArrayList)entry.Value)
            {
                // Forward arguments are patched only after every entry exists. A token still out
                // of range throws here, outside the per-entry wrapper.
                target.Arguments[reference.TargetIndex] = GetElement(reference.TokenIndex);
            }
        }
        return true;
    }
    private bool ReadTypeDirectory(long offset)
    {
        reader.BaseStream.Seek(offset, SeekOrigin.Begin);
        if (reader.ReadUInt32() != 33603258u)
        {
            return false;
        }
        int size;
        int count = ReadCompressedInt(out size);
        for (int i = 0; i < count; i++)
        {
            string name = GetString(ReadCompressedInt(out size));
            // Offsets are compressed ints, so a type definition must start below 0x40000000.
            long position = ReadCompressedInt(out size);
            // Hashtable.Add throws on a duplicate type name. The value is boxed as a long, which
            // the unboxing cast in LoadTypeDefinition requires.
            typeOffsets.Add(name, position);
        }
        return true;
    }
    /// <summary>
    /// Rejects negative counts and counts whose minimum size exceeds the bytes left, before any
    /// array is allocated. With 100 bytes left and itemSize 4, the limit is 25. Dividing instead of
    /// multiplying avoids overflow.
    /// </summary>
    private void CheckCount(long count, int itemSize)
    {
        long remaining = reader.BaseStream.Length - reader.BaseStream.Position;
        if (count < 0 || count > remaining / itemSize)
        {
            throw new InvalidOperationException();
        }
    }
    /// <summary>
    /// Indexes go straight into the tables, so an out-of-range index throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private string GetString(int index)
    {
        return (string)strings[index];
    }
    private AssemblyReference GetAssembly(int index)
    {
        return (AssemblyReference)assemblies[index];
    }
    private Element GetElement(int index)
    {
        return (Element)elements[index];
    }
    private Instruction ReadInstruction()
    {
        OpCode code;
        byte value = reader.ReadByte();
        // 0xFE is the two-byte prefix; the opcode is then identified by the following byte.
        if (value == 254)
        {
            value = reader.ReadByte();
            code = doubleByteOpCodes[value];
        }
        else
        {
            code = singleByteOpCodes[value];
        }
        object operand = null;
        int size;
        switch (code.OperandType)
        {
            case OperandType.ShortInlineVar:
                operand = reader.ReadByte();
                break;
            case OperandType.ShortInlineBrTarget:
                operand = reader.ReadSByte();
                break;
            case OperandType.InlineBrTarget:
                operand = reader.ReadInt32();
                break;
            case OperandType.InlineString:
                operand = GetString(ReadCompressedInt(out size));
                break;
            case OperandType.InlineI:
                operand = reader.ReadInt32();
                break;
            case OperandType.InlineI8:
                operand = reader.ReadInt64();
                break;
            case OperandType.ShortInlineR:
                operand = reader.ReadSingle();
                break;
            case OperandType.InlineR:
                operand = reader.ReadDouble();
                break;
            case OperandType.InlineVar:
                operand = reader.ReadInt16();
                break;
            case OperandType.ShortInlineI:
                // ldc.i4.s carries a signed byte; the other short immediate forms are read
                // unsigned.
                if (code == OpCodes.Ldc_I4_S)
                {
                    operand = reader.ReadSByte();
                }
                else
                {
                    operand = reader.ReadByte();
                }
                break;
            case OperandType.InlineSig:
                operand = ReadSignature();
                break;
            case OperandType.InlineTok:
                operand = ReadToken();
                break;
            case OperandType.InlineMethod:
                operand = ReadSection();
                break;
            case OperandType.InlineField:
                operand = ReadFieldReference();
                break;
            case OperandType.InlineType:
                operand = ReadElement();
                break;
            case OperandType.InlineSwitch:
                operand = ReadSwitchTargets();
                break;
            case OperandType.InlineNone:
                break;
            default:
                throw new InvalidOperationException();
        }
        return new Instruction(code, operand);
    }
    /// <summary>
    /// The length of a compressed int is set by its first byte. A 0 top bit gives 1 byte (0..127),
    /// 10 gives 2 bytes (up to 0x3FFF), and 11 gives 4 bytes (up to 0x3FFFFFFF). For example, bytes
    /// 81 23 decode to 0x0123 = 291. The result is never negative; size reports the bytes consumed.
    /// </summary>
    private int ReadCompressedInt(out int size)
    {
        size = 0;
        byte first = reader.ReadByte();
        int value;
        if ((first & 0x80) == 0)
        {
            value = first;
            size = size + 1;
        }
        else if ((first & 0x40) == 0)
        {
            value = (first & 0x7F) << 8;
            value |= reader.ReadByte();
            size = size + 2;
        }
        else
        {
            value = (first & 0x3F) << 24;
            value |= reader.ReadByte() << 16;
            value |= reader.ReadByte() << 8;
            value |= reader.ReadByte();
            size = size + 4;
        }
        return value;
    }
    /// <summary>
    /// Records an argument slot in a generic instance and the element token to place there once it
    /// exists.
    /// </summary>
    private struct PendingReference
    {
        public int TargetIndex;
        public int TokenIndex;
        public PendingReference(int targetIndex, int tokenIndex)
        {
            TargetIndex = targetIndex;
            TokenIndex = tokenIndex;
        }
    }
}
