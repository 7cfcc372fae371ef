/*
 * Wraps a native-sized integer handle in its own struct type that converts to nint implicitly but
 * back only explicitly, and compares and hashes purely by that integer.
 */
namespace Windows.Win32.Storage.FileSystem;
[System.Diagnostics.DebuggerDisplay("{Value}")]
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.2.188-beta+852e176a3b")]
internal readonly struct FindFileHandle : IEquatable<FindFileHandle>
{
	/// <summary>
	/// The raw handle, and the only state, so two instances with the same number are equal.
	/// </summary>
	internal readonly nint Value;

	internal FindFileHandle(nint value) => this.Value = value;

	/// <summary>
	/// The default struct has Value 0, so Null.IsNull is true.
	/// </summary>
	internal static FindFileHandle Null => default;

	internal bool IsNull => this.Value == 0;

	public static implicit operator nint(FindFileHandle value) => value.Value;

	/// <summary>
	/// Needs a cast, and the value is not checked.
	/// </summary>
	public static explicit operator FindFileHandle(nint value) => new FindFileHandle(value);

	/// <inheritdoc/>
	public static bool operator ==(FindFileHandle left, FindFileHandle right) => left.Value == right.Value;

	/// <inheritdoc/>
	public static bool operator !=(FindFileHandle left, FindFileHandle right) => !(left == right);

	/// <inheritdoc/>
	public bool Equals(FindFileHandle other) => this.Value == other.Value;

	/// <inheritdoc/>
	public override bool Equals(object? obj) => obj is FindFileHandle other && this.Equals(other);

	/// <inheritdoc/>
	public override int GetHashCode() => this.Value.GetHashCode();
}
