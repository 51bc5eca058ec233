/*
 * Data models for showing an order to an admin. Every class derives from the abstract
 * AdminOrderBaseModel, so title, status and recommended-item models can be passed around as one
 * type and told apart by their runtime class. The title model holds totals, score and trust data,
 * and turns its optional trust label into localized text. The status models carry an
 * OrderFilterStatus, which defaults to FailedValidation in the failure variants, plus attempt
 * counts, a weight difference or a scale error mapped to a localized message.
 */
using System.Collections.Generic;

namespace Shared
{
  /// <summary>
  /// The constructor is protected, so only subclasses are ever created.
  /// </summary>
  public abstract class AdminOrderBaseModel
  {
    protected AdminOrderBaseModel()
    {
    }
  }

  public class AdminOrderTitleModel : AdminOrderBaseModel
  {
    public int totalItemNumber;
    public double totalItemPrice;
    public OrderScore orderScore;
    public double customerTrustLevel;
    /// <summary>
    /// Nullable: null means no label is known, and the two getters below treat that case
    /// differently.
    /// </summary>
    public TrustLabel? trustLabel;

    public AdminOrderTitleModel(int totalItemNumber, double totalItemPrice, OrderScore orderScore,double customerTrustLevel, TrustLabel? trustLabel)
    {
      this.totalItemNumber = totalItemNumber;
      this.totalItemPrice = totalItemPrice;
      this.orderScore = orderScore;
      this.customerTrustLevel = customerTrustLevel;
      this.trustLabel = trustLabel;
    }

    public string getTrustLabel()
    {
      // Builds the key from the lower-cased enum name, so a label named NewUser gives
      // adminStatusTrustLabel_newuser; a null label returns an empty string without any lookup.
      return trustLabel == null ? "" : LanguageUtils.LocalizedString("adminStatusTrustLabel_"+trustLabel.Value.ToString().ToLower());
    }

    public TrustLabel getTrustLabelEnum()
    {
      // Null falls back to NewUser, whereas getTrustLabel returns empty text for the same case.
      return trustLabel ?? TrustLabel.NewUser;
    }
  }

  public class AdminOrderStatusModel : AdminOrderBaseModel
  {
    public OrderFilterStatus status;

    public AdminOrderStatusModel(OrderFilterStatus status)
    {
      this.status = status;
    }
  }

  public class AdminOrderStatusFailedModel : AdminOrderStatusModel
  {
    public int failedAttemptNum;
    public double overUnder;
    
    public AdminOrderStatusFailedModel(int failedAttemptNum, double overUnder, OrderFilterStatus status = OrderFilterStatus.FailedValidation) : base(status)
    {
      this.failedAttemptNum = failedAttemptNum;
      this.overUnder = overUnder;
    }
  }

  public class AdminOrderStatusUnreliableSamplesModel : AdminOrderStatusModel
  {
    private OrderOverallStatus status = OrderOverallStatus.Failed_With_Unreliable_Samples;

    public AdminOrderStatusUnreliableSamplesModel(OrderFilterStatus status = OrderFilterStatus.FailedValidation) : base(status)
    {
    }
  }

  public class AdminOrderStatusFailedWithScaleErrorModel : AdminOrderStatusModel
  {
    public int failedAttemptNum;
    public ScaleError? error;
    private OrderOverallStatus status = OrderOverallStatus.Failed_With_Scale_Error;

    public AdminOrderStatusFailedWithScaleErrorModel(int failedAttemptNum, ScaleError? error, OrderFilterStatus status = OrderFilterStatus.FailedValidation) : base(status)
    {
      this.failedAttemptNum = failedAttemptNum;
      this.error = error;
    }

    public string getScaleErrorText()
    {
      string text = "";
      // Maps each listed ScaleError to a resource key; a null or unlisted error keeps the initial
      // key and is still passed through LocalizedString.
      switch (error)
      {
        case ScaleError.ScaleUnreachable:
          text = "scaleErrorUnreachable";
          break;
        case ScaleError.ScaleOverWeight:
          text = "scaleErrorOverWeight";
          break;
        case ScaleError.ScaleZeroWeight:
          text = "scaleErrorZeroWeight";
          break;
        case ScaleError.ScaleUnstable:
          text = "sclaeErrorUnstable";
          break;
      }
      return LanguageUtils.LocalizedString(text);
    }
  }

  public class AdminOrderStatusTabRecommndedItemsModel : AdminOrderBaseModel
  {
    public List<GuessedItem> guessedItems;

    public AdminOrderStatusTabRecommndedItemsModel(List<GuessedItem> guessedItems)
    {
      this.guessedItems = guessedItems;
    }
  }
}
