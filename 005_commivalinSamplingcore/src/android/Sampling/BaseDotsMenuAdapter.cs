namespace Shared
{
    // Platform-neutral part of the dots menu adapters; SamplingDotsMenuAdapter imports it with `using static`
    // and uses no member of it yet (the rows come from com.mivalin.android.core.sdk.DotsMenuAdapter).
    public static class BaseDotsMenuAdapter
    {
    }
}
