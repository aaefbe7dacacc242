/*
 * Checks that a marshal_context's clean-up list can hold native strings next to plain objects and
 * disposables, and that Dispose reaches the disposable node.
 */
using System;
using msclr.interop;
using Xunit;

namespace Metrics.Tests
{
    public class MarshalContextTests
    {
        class Node : IDisposable
        {
            public bool Disposed;
            public void Dispose() { Disposed = true; }
        }

        [Fact]
        public unsafe void ContextHandsOutNativeStringsAndDisposesItsNodes()
        {
            char* first, second;
            var node = new Node();
            var context = new marshal_context();
            // HGlobalString sets first to a native copy of the text, which is read back below
            // before Dispose runs.
            context._clean_up_list.AddLast(new HGlobalString(&first, "Inbox"));
            // A plain object sits between the entries, and Dispose must still reach the node
            // listed after it.
            context._clean_up_list.AddLast(new object());
            context._clean_up_list.AddLast(new HGlobalString(&second, "Sent Items"));
            context._clean_up_list.AddLast(node);

            Assert.Equal("Inbox", new string(first));
            Assert.Equal("Sent Items", new string(second));
            context.Dispose();
            Assert.True(node.Disposed);
        }
    }
}
