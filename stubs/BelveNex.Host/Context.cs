// Stand-in for the BelveNex host: the design-time and run-time contexts that the plug-in is handed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using BelveNex.Plugins.Types;

namespace BelveNex.Plugins
{
    public interface IContext
    {
        ContextInfo Info { get; }
        string Encrypt(string text);
        string Decrypt(string text);
    }

    public class ContextInfo
    {
        public ActionInfo Action { get; set; }
    }

    /// <summary>What a running step gets: sessions kept by name, variables and datasets.</summary>
    public interface IRuntimeContext
    {
        object GetSession(string name);
        void SetSession(string name, object session);
        void RemoveSession(string name);
        void SetVariable(string name, string value);
        void SetDataset(string name, DataSet dataset);
    }

    /// <summary>The host's context for one action: passwords in AML are kept encrypted with its passphrase.</summary>
    public class Context : IContext
    {
        public Context(ActionInfo action)
        {
            Info = new ContextInfo { Action = action };
        }

        public ContextInfo Info { get; private set; }

        private byte[] Key
        {
            get { return SHA256.HashData(Encoding.UTF8.GetBytes(Info.Action.CryptPassphrase)); }
        }

        public string Encrypt(string text)
        {
            if (string.IsNullOrEmpty(Info.Action.CryptPassphrase))
                return text;
            try
            {
                using (Aes aes = Aes.Create())
                {
                    aes.Key = Key;
                    byte[] data = aes.EncryptCbc(Encoding.UTF8.GetBytes(text), aes.IV);
                    byte[] all = new byte[aes.IV.Length + data.Length];
                    aes.IV.CopyTo(all, 0);
                    data.CopyTo(all, aes.IV.Length);
                    return Convert.ToBase64String(all);
                }
            }
            catch (Exception ex)
            {
                throw new EncryptionException(ex.Message);
            }
        }

        public string Decrypt(string text)
        {
            if (string.IsNullOrEmpty(Info.Action.CryptPassphrase))
                return text;
            try
            {
                byte[] all = Convert.FromBase64String(text);
                using (Aes aes = Aes.Create())
                {
                    aes.Key = Key;
                    byte[] iv = all.AsSpan(0, 16).ToArray();
                    return Encoding.UTF8.GetString(aes.DecryptCbc(all.AsSpan(16).ToArray(), iv));
                }
            }
            catch (Exception ex)
            {
                throw new DecryptionException(ex.Message);
            }
        }
    }

    public class RuntimeContext : IRuntimeContext
    {
        public readonly Dictionary<string, object> Sessions = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        public readonly Dictionary<string, string> Variables = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public readonly Dictionary<string, DataSet> Datasets = new Dictionary<string, DataSet>(StringComparer.OrdinalIgnoreCase);

        public object GetSession(string name)
        {
            object session;
            if (string.IsNullOrEmpty(name) || !Sessions.TryGetValue(name, out session))
                throw new SessionNotFoundException(name);
            return session;
        }

        public void SetSession(string name, object session)
        {
            if (Sessions.ContainsKey(name))
                throw new SessionInUseException(name);
            Sessions[name] = session;
        }

        public void RemoveSession(string name)
        {
            Sessions.Remove(name);
        }

        public void SetVariable(string name, string value)
        {
            Variables[name] = value;
        }

        public void SetDataset(string name, DataSet dataset)
        {
            Datasets[name] = dataset;
        }
    }
}
