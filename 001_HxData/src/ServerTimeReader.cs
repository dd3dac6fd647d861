using ZenvoRix.InstallKey.ClientSide.InstallKeyValidator;
using System;

public class ServerTimeReader : ITimestamped
{
    private ServiceConfiguration _sourceConfiguration;
    private string _password;
    public ServerTimeReader(ServiceConfiguration sourceConfiguration, string password)
    {
        this._sourceConfiguration = sourceConfiguration;
        this._password = password;
    }
    static ServerTimeReader()
    {
        CachedAssemblyResolver.RegisterResolver();
    }
    public DateTime GetTimestamp()
    {
        string value;
        using (Validator validator = new Validator())
        {
            if (!String.IsNullOrEmpty(this._sourceConfiguration.RawUrl))
            {
                validator.Url = this._sourceConfiguration.RawUrl;
            }
            validator.Timeout = this._sourceConfiguration.Timeout;
            value = validator.GetUtcDateTime(this._sourceConfiguration.Key);
        }
        return ZenvoRix.InstallKey.Common.DateTimeTransferObject.Deserialize(value, this._password).Value;
    }
}
