/*
 * Base for per-deployment configuration: subclasses supply server addresses, languages,
 * currencies, the country currency code and the EULA link, while this class supplies defaults for
 * the optional flags. It also has helpers that subclasses can use to build EULA and local-network
 * URLs. supportsMultipleCurrencies depends on the subclass's CultureInfoList.
 */
using System;
using System.Collections.Generic;

namespace Shared {
public abstract class ConfigurationFlagBase : IConfigurationFlag {
    
    public abstract string ServerIp ();
    public abstract string UAT_IP ();
    public abstract string QA_IP ();
    public abstract string Dev_Ip ();
    public abstract Language[] LanguagesShort ();
    public abstract Currency[] CultureInfoList();
    public abstract string CountryCurrencyCode();
    public virtual bool shouldResizeDecimals() {
        return false;
    }

    public bool shouldShowErrorCode () {
        return true;
    }

    /// <summary>
    /// A new dictionary is built on each call, so a caller that changes the result does not change
    /// what later callers get.
    /// </summary>
    public virtual Dictionary<string, string> CurrencySymbolOverrides() {
        return new Dictionary<string, string>() {
            { "ro-RO", "LEI" }
        };
    }

    public abstract string getEulaUrl(string language);

    public virtual bool shouldShowCustomerCardBarcode() {
        return true;
    }

    public virtual bool showDepartmentRowPrefix() {
        return false;
    }

    protected string getEulaUrl(string bucket, string language) {
        return "https://storage.googleapis.com/" + bucket + "/latest/eula_" + language + ".html";
    }

    /// <summary>
    /// The byte parameter limits the final octet to 0–255.
    /// </summary>
    protected string localIp(byte ip) {
        return "http://192.168.1." + String.Format("{0}", ip) + ":8081";
    }

    /// <summary>
    /// Calls CultureInfoList each time; a list with two currencies gives true, and one or zero
    /// gives false.
    /// </summary>
    public bool supportsMultipleCurrencies() {
        return CultureInfoList().Length > 1;
    }
}
}
