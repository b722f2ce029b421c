using System;
using System.Collections.Generic;
using System.IO;
using Seagull.Security;

/// <summary>
/// Example host: does what the native host does, one command per job.
/// </summary>
internal static class Program
{
    private static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.WriteLine("commands: center [NoneOrUnknown|EnterprisePrintServer] | delay SECONDS | addkey |" +
                " perm PERMISSION... | settings | logmsg XML | logimage FILE PAGE LABEL | msgenabled |" +
                " props | dbenabled | dbupgrade | call ASSEMBLY TYPE METHOD [TYPENAME=VALUE...] | native");
            return 1;
        }
        switch (args[0])
        {
            case "center":
                Seagull.Security.BtEdition edition = args.Length > 1
                    ? (Seagull.Security.BtEdition)Enum.Parse(typeof(Seagull.Security.BtEdition), args[1])
                    : Seagull.Security.BtEdition.NoneOrUnknown;
                Console.WriteLine(new SecurityCenter(edition).Show(IntPtr.Zero));
                break;
            case "delay":
                new DelayMessageForm(int.Parse(args[1])).ShowDialog();
                Console.WriteLine("delay ended");
                break;
            case "addkey":
                AddEncryptionKeyForm form = new AddEncryptionKeyForm();
                Console.WriteLine(form.ShowDialog() == System.Windows.Forms.DialogResult.OK);
                Console.WriteLine(form.Comments);
                break;
            case "perm":
                SSecurityManagerWrapper.SetParentWindow(IntPtr.Zero);
                SSecurityManagerWrapper.SetInteractiveSession(true);
                List<SecurityPermission> permissions = new List<SecurityPermission>();
                for (int i = 1; i < args.Length; i++)
                {
                    permissions.Add((SecurityPermission)Enum.Parse(typeof(SecurityPermission), args[i]));
                }
                if (permissions.Count == 1)
                {
                    Console.WriteLine(permissions[0] + " " + SSecurityManagerWrapper.HasPermission(permissions[0]));
                }
                else
                {
                    List<SecurityPermission> allowed = new List<SecurityPermission>(SSecurityManagerWrapper.HasPermissions(permissions));
                    foreach (SecurityPermission permission in permissions)
                    {
                        Console.WriteLine(permission + " " + allowed.Contains(permission));
                    }
                }
                break;
            case "settings":
                SSecurityManagerWrapper.AllowImpersonation();
                Console.WriteLine("AllowLoginOverride " + SSecurityManagerWrapper.AllowLoginOverride());
                Console.WriteLine("EncryptLabelFormats " + SSecurityManagerWrapper.EncryptLabelFormats());
                foreach (EncryptionKey key in SSecurityManagerWrapper.FormatEncryptionKeys())
                {
                    Console.WriteLine("Key " + key.Comments + " " + key.Key);
                }
                EncryptionKey active = SSecurityManagerWrapper.EncryptionKey();
                Console.WriteLine("ActiveKey " + (active == null ? "(none)" : active.Comments));
                SSecurityManagerWrapper.Revert();
                break;
            case "logmsg":
                unsafe
                {
                    fixed (char* xml = args[1])
                    {
                        Console.WriteLine(SMsgDataServices.LogMessageXml(xml));
                    }
                }
                break;
            case "logimage":
                SMsgDataServices.LogLabelImage(Guid.NewGuid(), File.ReadAllBytes(args[1]),
                    Path.GetExtension(args[1]), int.Parse(args[2]), int.Parse(args[3]));
                Console.WriteLine("logged");
                break;
            case "msgenabled":
                Console.WriteLine(SMsgDataServices.IsEnabled());
                break;
            case "props":
                object properties = SMsgDataServices.GetServerProperties();
                Console.WriteLine(properties == null ? "(null)" : properties.ToString());
                break;
            case "dbenabled":
                Console.WriteLine(SDbUpgradeAdvisor.IsEnabled());
                break;
            case "dbupgrade":
                Console.WriteLine(SDbUpgradeAdvisor.IsUpgradeRequired());
                break;
            case "call":
                List<ParameterPair> parameters = new List<ParameterPair>();
                for (int i = 4; i < args.Length; i++)
                {
                    string[] pair = args[i].Split(new char[] { '=' }, 2);
                    parameters.Add(new ParameterPair(pair[0], Convert.ChangeType(pair[1], Type.GetType(pair[0]))));
                }
                SDotNetModuleCaller caller = new SDotNetModuleCaller(Path.GetFullPath(args[1]));
                object result = caller.InvokeMethod(args[2], args[3], parameters.ToArray());
                Console.WriteLine(result == null ? "(null)" : result.ToString());
                break;
            case "native":
                unsafe
                {
                    // One instance of each native value is copied into another, then released.
                    byte* source = stackalloc byte[20];
                    byte* target = stackalloc byte[20];
                    for (int i = 0; i < 20; i++)
                    {
                        source[i] = (byte)(i + 1);
                    }
                    global::BtEdition.CopyFrom((global::BtEdition*)target, (global::BtEdition*)source);
                    Console.WriteLine("BtEdition copied: " + Bytes(target));
                    global::BtEdition.Release((global::BtEdition*)target);
                    MRecipient.CopyFrom((MRecipient*)target, (MRecipient*)source);
                    Console.WriteLine("MRecipient copied: " + Bytes(target));
                    MRecipient.Release((MRecipient*)target);
                    ATL.NativeValue.CopyFrom((ATL.NativeValue*)target, (ATL.NativeValue*)source);
                    Console.WriteLine("NativeValue copied: " + Bytes(target));
                    ATL.NativeValue.Release((ATL.NativeValue*)target);
                    Console.WriteLine("released: " + Bytes(target));
                }
                break;
            default:
                Console.WriteLine("unknown command " + args[0]);
                return 1;
        }
        return 0;
    }

    private static unsafe string Bytes(byte* bytes)
    {
        string text = string.Empty;
        for (int i = 0; i < 20; i++)
        {
            text += bytes[i] + " ";
        }
        return text;
    }
}
