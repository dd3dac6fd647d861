using ZenvoRix.InstallKey.ClientSide.InstallKeyValidator;
using System;

public class ServerTimeReader : ITimestamped
{
    private InstallKeyLicense _sourceConfiguration;
    private string _password;
    public ServerTimeReader(InstallKeyLicense sourceConfiguration, string password)
    {
        this._sourceConfiguration = sourceConfiguration;
        this._password = password;
    }
    static ServerTimeReader()
    {
        // Runs once, before the first instance is made or any static member is used.
        CachedAssemblyResolver.RegisterResolver();
    }
    public DateTime GetTimestamp()
    {
        string value;
        using (Validator validator = new Validator())
        {
            // An empty or missing ServerUrl leaves the validator's own address in place.
            if (!String.IsNullOrEmpty(this._sourceConfiguration.ServerUrl))
            {
                validator.Url = this._sourceConfiguration.ServerUrl;
            }
            validator.Timeout = this._sourceConfiguration.ValidationTimeout;
            value = validator.GetUtcDateTime(this._sourceConfiguration.Keyset);
        }
        // The reply is decoded with the password given to the constructor.
        return ZenvoRix.InstallKey.Common.DateTimeTransferObject.Deserialize(value, this._password).Value;
    }
}
