/*
 * Holds feature switches that stay fixed once the object is built. Each property is get-only and
 * set only by a constructor, and virtual so a subclass can return its own fixed value.
 */
namespace Shared
{
  public class UnmutableAttributes
  {
    public virtual bool canShowReturningCustomerView { get; }

    public virtual bool showMinimalMenuOnly { get; }

    public virtual bool useAnimations { get; } = true;

    public virtual bool shouldDeleteAdminPrefs { get; }

    public virtual bool showSwitchScannerMenuComponent { get; }

    public virtual bool supportsMock { get; }

    public virtual bool useExternalInvoice { get; }

    public virtual bool isHeartbeatSupported { get; }

    /// <summary>
    /// The parameterless form leaves every switch false except useAnimations, which its property
    /// initializer sets to true.
    /// </summary>
    public UnmutableAttributes() {}

    /// <summary>
    /// Parameter defaults match the parameterless form, so callers can pass just the switches they
    /// change, by name.
    /// </summary>
    public UnmutableAttributes(
      bool canShowReturningCustomerView = false,
      bool showMinimalMenuOnly = false,
      bool useAnimations = true,
      bool shouldDeleteAdminPrefs = false,
      bool showSwitchScannerMenuComponent = false,
      bool supportsMock = false,
      bool useExternalInvoice = false,
      bool isHeartbeatSupported = false
    ) {
      this.canShowReturningCustomerView = canShowReturningCustomerView;
      this.showMinimalMenuOnly = showMinimalMenuOnly;
      // Initializers run before the constructor body, so this assignment replaces the
      // initializer's true with the argument.
      this.useAnimations = useAnimations;
      this.shouldDeleteAdminPrefs = shouldDeleteAdminPrefs;
      this.showSwitchScannerMenuComponent = showSwitchScannerMenuComponent;
      this.supportsMock = supportsMock;
      this.useExternalInvoice = useExternalInvoice;
      this.isHeartbeatSupported = isHeartbeatSupported;
    }
  }
}
