using System;

namespace Shared {
public class ConfigurationFlag : ConfigurationFlagBase, Shared.MivaLin.Interfaces.IBucketProvider {

    // The server comes from the setting MIVALIN_SERVER; by default the server replacement on this machine.
    public const string DefaultServer = "http://127.0.0.1:5080";

    public override string ServerIp () {
        return setting("MIVALIN_SERVER") ?? DefaultServer;
    }

    public override string UAT_IP () {
        return setting("MIVALIN_UAT_SERVER") ?? ServerIp();
    }

    public override string QA_IP () {
        return setting("MIVALIN_QA_SERVER") ?? ServerIp();
    }

    public override string Dev_Ip () {
        return setting("MIVALIN_DEV_SERVER") ?? ServerIp();
    }

    public override Language[] LanguagesShort () {
        return new Language[] { new Language("en", "English", "English"), new Language("es", "Spanish", "Español") };
    }

    public override Currency[] CultureInfoList() {
        return new Currency[] { new Currency("en-US", "$", "US Dollar"), new Currency("en-IE", "€", "Euro") };
    }

    public override string CountryCurrencyCode() {
        return "USD";
    }

    public override string getEulaUrl(string language) {
        return ServerIp() + "/eula_" + language + ".html";
    }

    // The logs' storage bucket, and the storage server (MIVALIN_STORAGE; by default the server replacement, which keeps them).
    public string provideForLogs() {
        return "mivalin-hhd-logs";
    }

    public static string StorageServer() {
        return setting("MIVALIN_STORAGE") ?? setting("MIVALIN_SERVER") ?? DefaultServer;
    }

    // The sampling variant's scale: MIVALIN_SCALE=wifi for the RBC Wi-Fi scale, else the Bluetooth scale.
    public static bool UsesWifiScale() {
        return setting("MIVALIN_SCALE") == "wifi";
    }

    private static string setting(string name) {
        var value = Environment.GetEnvironmentVariable(name);
        return string.IsNullOrEmpty(value) ? null : value.TrimEnd('/');
    }
}
}
