/*
 * Defines a proto3 message of four scalar fields together with its runtime descriptor. The
 * reflection class's static constructor builds a FileDescriptorProto in code, serializes it and
 * passes the bytes to FileDescriptor.FromGeneratedCode with the CLR type, its Parser and its
 * property names. The message class keeps its values in private fields, writes and sizes only
 * non-default values, and reads tags in a loop that skips unknown ones. A field left at its
 * default is therefore simply absent on the wire.
 */
using Google.Protobuf;
using System;
using System.Diagnostics;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
public static class CharacterDataProtobufReflection
{

	#region Descriptor
	/// <summary>
	/// Descriptor for a message with id (string), level (int32), unlock (bool) and inTeam (bool)
	/// fields. The file descriptor is built here from its proto form rather than from stored bytes.
	/// </summary>
	private static pbr::FileDescriptor descriptor;

	/// <summary>
	/// Runs once, before the first use of Descriptor; CharacterDataProtobuf.Descriptor reaches the
	/// message through MessageTypes[0], so it must remain the only message type added here.
	/// </summary>
	static CharacterDataProtobufReflection() {
		pbr::FileDescriptorProto file = new pbr::FileDescriptorProto();
		file.Name = "CharacterDataProtobuf.proto";
		file.Syntax = "proto3";
		pbr::DescriptorProto message = new pbr::DescriptorProto();
		message.Name = "CharacterDataProtobuf";
		message.Field.Add(Field("id", 1, pbr::FieldDescriptorProto.Types.Type.String));
		message.Field.Add(Field("level", 2, pbr::FieldDescriptorProto.Types.Type.Int32));
		message.Field.Add(Field("unlock", 3, pbr::FieldDescriptorProto.Types.Type.Bool));
		message.Field.Add(Field("inTeam", 4, pbr::FieldDescriptorProto.Types.Type.Bool));
		file.MessageType.Add(message);
		// The property names are matched to the message's fields by position, so "Id", "Level",
		// "Unlock", "InTeam" must stay in the same order as fields 1 to 4. The dependency array is
		// empty because the message uses scalar types only.
		descriptor = pbr::FileDescriptor.FromGeneratedCode(file.ToByteArray(),
			new pbr::FileDescriptor[] { },
			new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
			new pbr::GeneratedClrTypeInfo(typeof(global::CharacterDataProtobuf), global::CharacterDataProtobuf.Parser, new[]{ "Id", "Level", "Unlock", "InTeam" }, null, null, null)
			}));
	}

	/// <summary>
	/// Every field gets the Optional label, which is the plain singular label in proto3, and a
	/// JsonName equal to its own name, so JSON output uses "inTeam" as written.
	/// </summary>
	private static pbr::FieldDescriptorProto Field(string name, int number, pbr::FieldDescriptorProto.Types.Type type)
	{
		pbr::FieldDescriptorProto field = new pbr::FieldDescriptorProto();
		field.Name = name;
		field.Number = number;
		field.Label = pbr::FieldDescriptorProto.Types.Label.Optional;
		field.Type = type;
		field.JsonName = name;
		return field;
	}
	#endregion
	#region Descriptor

	public static pbr::FileDescriptor Descriptor
	{
		get
		{
			return descriptor;
		}
	}

	#endregion
}
#region Messages
/// <summary>
/// Protobuf message for character progress: id = 1, level = 2, unlock = 3, inTeam = 4.
/// </summary>
public sealed class CharacterDataProtobuf : pb::IMessage<CharacterDataProtobuf> {

	#region Properties
	[DebuggerNonUserCode]
	public static pb::MessageParser<CharacterDataProtobuf> Parser
	{
		get
		{
			return _parser;
		}
	}
	#endregion

	#region Constructors
	[DebuggerNonUserCode]
	public CharacterDataProtobuf()
	{
	}

	/// <summary>
	/// Used by Clone; all four fields are value types or immutable strings, so the copy shares
	/// nothing mutable with other.
	/// </summary>
	[DebuggerNonUserCode]
	public CharacterDataProtobuf(CharacterDataProtobuf other) : this()
	{
		id_ = other.id_;
		level_ = other.level_;
		unlock_ = other.unlock_;
		inTeam_ = other.inTeam_;
	}
	#endregion
	#region Read-only properties

	[DebuggerNonUserCode]
	public static pbr::MessageDescriptor Descriptor
	{
		get
		{
			return CharacterDataProtobufReflection.Descriptor.MessageTypes[0];
		}
	}

	[DebuggerNonUserCode]
	pbr::MessageDescriptor pb::IMessage.Descriptor
	{
		get
		{
			return Descriptor;
		}
	}

	[DebuggerNonUserCode]
	public CharacterDataProtobuf Clone()
	{
		return new CharacterDataProtobuf(this);
	}
	#endregion

	#region Fields
	public const int IdFieldNumber = 1;
	/// <summary>
	/// Id starts as the empty string and its setter rejects null through CheckNotNull, so Id is
	/// never null and the Id.Length checks below never throw.
	/// </summary>
	private string id_ = "";
	[DebuggerNonUserCode]
	public string Id
	{
		get
		{
			return id_;
		}
		set
		{
			id_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
		}
	}

	public const int LevelFieldNumber = 2;
	private int level_;
	[DebuggerNonUserCode]
	public int Level
	{
		get
		{
			return level_;
		}
		set
		{
			level_ = value;
		}
	}

	public const int UnlockFieldNumber = 3;
	private bool unlock_;
	[DebuggerNonUserCode]
	public bool Unlock
	{
		get
		{
			return unlock_;
		}
		set
		{
			unlock_ = value;
		}
	}

	public const int InTeamFieldNumber = 4;
	private bool inTeam_;
	[DebuggerNonUserCode]
	public bool InTeam
	{
		get
		{
			return inTeam_;
		}
		set
		{
			inTeam_ = value;
		}
	}

	#endregion

	#region Equality
	[DebuggerNonUserCode]
	public override bool Equals(object other)
	{
		return Equals(other as CharacterDataProtobuf);
	}

	[DebuggerNonUserCode]
	public bool Equals(CharacterDataProtobuf other)
	{
		// Null never compares equal; comparing a message with itself returns true before any field
		// is read.
		if (ReferenceEquals(other, null))
		{
			return false;
		}
		if (ReferenceEquals(other, this))
		{
			return true;
		}
		if (Id != other.Id) return false;
		if (Level != other.Level) return false;
		if (Unlock != other.Unlock) return false;
		if (InTeam != other.InTeam) return false;
		return true;
	}

	[DebuggerNonUserCode]
	public override int GetHashCode()
	{
		// Starts at 1 and XORs in only the non-default fields, following the same presence rules
		// as WriteTo; two messages that compare equal always get the same hash.
		int hash = 1;
		if (Id.Length != 0) hash ^= Id.GetHashCode();
		if (Level != 0) hash ^= Level.GetHashCode();
		if (Unlock) hash ^= Unlock.GetHashCode();
		if (InTeam) hash ^= InTeam.GetHashCode();
		return hash;
	}

	[DebuggerNonUserCode]
	public override string ToString()
	{
		// Gives a diagnostic JSON text through the library's JsonFormatter, with fields named by
		// their JsonName.
		return pb::JsonFormatter.ToDiagnosticString(this);
	}
	#endregion

	#region Writing/serialization

	/// <summary>
	/// Fields are written in number order and defaults are skipped, so a fresh message serializes
	/// to zero bytes and the output length always equals CalculateSize.
	/// </summary>
	[DebuggerNonUserCode]
	public void WriteTo(pb::CodedOutputStream output)
	{
		// Tags: 10 = field 1 length-delimited, 16, 24 and 32 = fields 2, 3 and 4 varint.
		if (Id.Length != 0)
		{
			output.WriteRawTag(10);
			output.WriteString(Id);
		}
		if (Level != 0)
		{
			output.WriteRawTag(16);
			output.WriteInt32(Level);
		}
		if (Unlock)
		{
			output.WriteRawTag(24);
			output.WriteBool(Unlock);
		}
		if (InTeam)
		{
			output.WriteRawTag(32);
			output.WriteBool(InTeam);
		}
	}
	#endregion

	#region Size Calculation

	[DebuggerNonUserCode]
	public int CalculateSize()
	{
		int size = 0;
		if (Id.Length != 0)
		{
			// Each present field costs one tag byte plus its payload, and a string payload
			// includes its length prefix. Example: Id "ab", Level 5 and Unlock true give
			// (1+3)+(1+1)+(1+1) = 8 bytes.
			size += 1 + pb::CodedOutputStream.ComputeStringSize(Id);
		}
		if (Level != 0)
		{
			// A negative Level takes 10 bytes, because negative int32 values are sign-extended to
			// 64 bits before varint encoding.
			size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
		}
		if (Unlock)
		{
			// A bool is always a single varint byte, so a present flag costs a constant 2.
			size += 1 + 1;
		}
		if (InTeam)
		{
			size += 1 + 1;
		}
		return size;
	}
	#endregion

	#region Merging
	[DebuggerNonUserCode]
	public void MergeFrom(CharacterDataProtobuf other)
	{
		// A null source is ignored; otherwise only the source's non-default fields overwrite this
		// message, so a merge can never reset a field back to its default.
		if (other == null)
		{
			return;
		}
		if (other.Id.Length != 0) {
			Id = other.Id;
		}
		if (other.Level != 0) {
			Level = other.Level;
		}
		if (other.Unlock != false) {
			Unlock = other.Unlock;
		}
		if (other.InTeam != false) {
			InTeam = other.InTeam;
		}
	}

	[DebuggerNonUserCode]
	public void MergeFrom(pb::CodedInputStream input)
	{
		uint tag;
		// ReadTag returns 0 at the end of input, which ends the loop; a repeated tag overwrites
		// the earlier value, so the last value read wins.
		while ((tag = input.ReadTag()) != 0)
		{
			switch(tag)
			{
				default:
					// Unknown tags, including a known field number sent with a different wire
					// type, are skipped rather than rejected, so input carrying extra fields still
					// parses.
					input.SkipLastField();
					break;
				case 10:
				{
					Id = input.ReadString();
					break;
				}
				case 16:
				{
					Level = input.ReadInt32();
					break;
				}
				case 24:
				{
					Unlock = input.ReadBool();
					break;
				}
				case 32:
				{
					InTeam = input.ReadBool();
					break;
				}
			}
		}
	}
	#endregion

	/// <summary>
	/// For each parse the parser creates a fresh message through this factory and merges the input
	/// into it.
	/// </summary>
	private static readonly pb::MessageParser<CharacterDataProtobuf> _parser = new pb::MessageParser<CharacterDataProtobuf>(() => new CharacterDataProtobuf());
}
#endregion
