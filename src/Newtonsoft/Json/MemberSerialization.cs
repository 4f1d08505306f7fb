namespace Newtonsoft.Json
{
  /// <summary>
  /// Specifies the default serialization mode of a <see cref="JsonSerializer"/>, determining how
  /// unattributed members are mapped and serialized.
  /// <seealso cref="JsonObjectAttribute.MemberSerialization"/>
  /// </summary>
  public enum MemberSerialization
  {
    /// <summary>
    /// All public members are serialized by default. Members can be excluding using <see cref="JsonIgnoreAttribute"/> or <see cref="NonSerializedAttribute"/>.
    /// This is the default member serialization mode.
    /// </summary>
    OptOut,
    /// <summary>
    /// Only members must be marked with <see cref="JsonPropertyAttribute"/> or <see cref="DataMemberAttribute"/>
    /// are serialized. This member serialization mode can also be set by marking the class with
    /// <see cref="DataContractAttribute"/>.
    /// </summary>
    OptIn
  }
}
