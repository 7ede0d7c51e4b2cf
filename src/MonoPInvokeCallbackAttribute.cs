/// <summary>
/// An attribute whose constructor takes a Type and discards it, storing nothing.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : System.Attribute {

	public MonoPInvokeCallbackAttribute(System.Type type) {
	}
}
