using Xunit;

namespace Security.Tests
{
    public class ModuleTests
    {
        public static string Describe(int count, string name)
        {
            return name + ":" + count;
        }

        [Fact]
        public unsafe void NativeValuesAreCopiedAndReleased()
        {
            byte* source = stackalloc byte[20];
            byte* target = stackalloc byte[20];
            for (int i = 0; i < 20; i++)
            {
                source[i] = (byte)(i + 1);
                target[i] = 0;
            }

            BtEdition.CopyFrom((BtEdition*)target, (BtEdition*)source);
            Assert.Equal(20, target[19]);

            MRecipient.Release((MRecipient*)target);
            Assert.Equal(0, target[15]);
            Assert.Equal(17, target[16]);
        }

        [Fact]
        public void ModuleCallerInvokesAStaticMethodWithTypedParameters()
        {
            SDotNetModuleCaller caller = new SDotNetModuleCaller(typeof(ModuleTests).Assembly.Location);

            object result = caller.InvokeMethod("Security.Tests.ModuleTests", "Describe",
                new[] { new ParameterPair("System.Int32", 3), new ParameterPair("System.String", "labels") });

            Assert.Equal("labels:3", result);
            Assert.Null(new SDotNetModuleCaller(string.Empty).InvokeMethod("Security.Tests.ModuleTests", "Describe", null));
        }
    }
}
