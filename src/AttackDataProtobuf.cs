/*
 * Describes and serializes a three-field protocol buffer message: an id string, an integer level
 * and an unlock flag. The reflection class builds the file descriptor once, in its static
 * constructor, from embedded base64 bytes and binds the message type to it. The message's
 * Descriptor then reads the first message type from that file. WriteTo, CalculateSize, GetHashCode
 * and both MergeFrom paths skip fields at their default (empty string, zero, false), so defaults
 * are never written and never overwrite on merge. Parser builds a fresh instance and fills it
 * through MergeFrom(CodedInputStream).
 */
using Google.Protobuf;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
public static class AttackDataProtobufReflection
{

	#region Descriptor
	private static pbr::FileDescriptor descriptor;

	/// <summary>
	/// Runs once, before the first use of Descriptor. The names Id, Level and Unlock are matched by
	/// reflection to properties of AttackDataProtobuf, so renaming a property breaks this binding.
	/// </summary>
	static AttackDataProtobufReflection() {
        byte[] descriptorData = global::System.Convert.FromBase64String(
            string.Concat(
				"ChhBdHRhY2tEYXRhUHJvdG9idWYucHJvdG8iPwoSQXR0YWNrRGF0YVByb3Rv",
				"YnViGrcDIyyaVFCaAWfBRc6HKNdmcmAqOMLwQVoHPv4HEyNijW2qzabEQRAs",
				"CGIGcHJvdG8z"));
        descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
            new pbr::FileDescriptor[] { },
            new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::AttackDataProtobuf), global::AttackDataProtobuf.Parser, new[]{ "Id", "Level", "Unlock" }, null, null, null)
            }));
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
public sealed class AttackDataProtobuf : pb::IMessage<AttackDataProtobuf> {

	#region Properties
	[DebuggerNonUserCode]
	public static pb::MessageParser<AttackDataProtobuf> Parser
	{
		get
		{
			return _parser;
		}
	}
	#endregion
	#region Nested types

	#endregion

	#region Constructors
	[DebuggerNonUserCode]
	public AttackDataProtobuf()
	{
	}

	/// <summary>
	/// Copies all three fields. An int, a bool and an immutable string leave the copy sharing no
	/// mutable state with other.
	/// </summary>
	[DebuggerNonUserCode]
	public AttackDataProtobuf(AttackDataProtobuf other) : this()
	{
		id_ = other.id_;
		level_ = other.level_;
		unlock_ = other.unlock_;
	}
	#endregion
	#region Read-only properties

	[DebuggerNonUserCode]
	public static pbr::MessageDescriptor Descriptor
	{
		get
		{
			return AttackDataProtobufReflection.Descriptor.MessageTypes[0];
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
	public AttackDataProtobuf Clone()
	{
        AttackDataProtobuf clone = new AttackDataProtobuf();
        clone.id_ = id_;
        clone.level_ = level_;
        clone.unlock_ = unlock_;
		return clone;
	}
	#endregion

	#region Fields
	public const int IdFieldNumber = 1;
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
			// Rejects null with ArgumentNullException, which keeps Id non-null for the Id.Length
			// checks elsewhere.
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

	#endregion

	#region Equality
	[DebuggerNonUserCode]
	public override bool Equals(object other)
	{
		return Equals(other as AttackDataProtobuf);
	}

	/// <summary>
	/// A null argument gives false and the same reference gives true. Otherwise the three fields
	/// are compared by value, the string ordinally through !=.
	/// </summary>
	[DebuggerNonUserCode]
	public bool Equals(AttackDataProtobuf other)
	{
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
		return true;
	}

	[DebuggerNonUserCode]
	public override int GetHashCode()
	{
		// Starts at 1 and XORs in only non-default fields, so an all-default message hashes to 1.
		// Equal messages hash alike because Equals compares the same three fields.
		int hash = 1;
		if (Id.Length != 0)
		{
			hash ^= Id.GetHashCode();
		}
		if (Level != 0)
		{
			hash ^= Level.GetHashCode();
		}
		if (Unlock)
		{
			hash ^= Unlock.GetHashCode();
		}
		return hash;
	}

	[DebuggerNonUserCode]
	public override string ToString()
	{
		return pb::JsonFormatter.ToDiagnosticString(this);
	}
	#endregion

	#region Writing/serialization

	[DebuggerNonUserCode]
	public void WriteTo(pb::CodedOutputStream output)
	{
		// Each tag byte is the field number shifted left three bits plus the wire type. 10 =
		// (1<<3)|2 for the length-prefixed string, and 16 = (2<<3)|0 and 24 = (3<<3)|0 for the
		// varints.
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
	}
	#endregion

	#region Size Calculation

	[DebuggerNonUserCode]
	public int CalculateSize()
	{
		int size = 0;
		if (Id.Length != 0)
		{
			// Each present field costs one tag byte plus its payload, and the bool payload is one
			// byte. Example: Id "ab", Level 5 and Unlock true give (1+3)+(1+1)+(1+1) = 8. A
			// negative Level takes 10 payload bytes.
			size += 1 + pb::CodedOutputStream.ComputeStringSize(Id);
		}
		if (Level != 0)
		{
			size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
		}
		if (Unlock)
		{
			size += 1 + 1;
		}
		return size;
	}
	#endregion

	#region Merging
	[DebuggerNonUserCode]
	public void MergeFrom(AttackDataProtobuf other)
	{
		// A null source is ignored. Because only non-default values are copied, merging a message
		// whose Level is 0 or whose Unlock is false leaves this message's values in place.
		if (other == null)
		{
			return;
		}
		if(other.Id.Length != 0) {
			Id = other.Id;
		}
		if(other.Level != 0) {
			Level = other.Level;
		}
		if(other.Unlock != false) {
			Unlock = other.Unlock;
		}
	}

	#endregion

	[DebuggerNonUserCode]
	public void MergeFrom(pb::CodedInputStream input)
	{
		uint tag;
		// ReadTag returns 0 at the end of input, which ends the loop. Fields apply in stream
		// order, so a repeated tag leaves its last value.
		while ((tag = input.ReadTag()) != 0)
		{
			switch(tag)
			{
				default:
					// Unknown tags are skipped and not stored, so serializing this message again
					// omits them.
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
			}
		}
	}

	/// <summary>
	/// Each parse starts from a new default instance and fills it through MergeFrom.
	/// </summary>
	private static readonly pb::MessageParser<AttackDataProtobuf> _parser = new pb::MessageParser<AttackDataProtobuf>(() => new AttackDataProtobuf());
}
#endregion
