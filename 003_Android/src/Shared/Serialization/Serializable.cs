namespace com.mivalin.client.api
{
    // Home of the saved-state helpers; the callers import it with `using static` and use no member of it yet.
    public static class Serializable
    {
    }
}
