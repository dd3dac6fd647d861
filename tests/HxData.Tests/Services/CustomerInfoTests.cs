using System;
using System.Threading;
using HxRemoting.Input.v2;
using IxdeTec.HxCustomerInfoService;
using Xunit;

namespace HxData.Tests.Services
{
    [Collection("services")]
    public class CustomerInfoTests
    {
        // As CustomerInfoViewModel.LoadCustomer calls it: the event-based call, the request id as user state.
        private static GetCustomerInfoCompletedEventArgs Lookup(string referenceNumber, Guid requestId)
        {
            GetCustomerInfoCompletedEventArgs answer = null;
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                // The binding follows the same secure-binding setting the program uses.
                HxCustomerInfoServiceClient client = new HxCustomerInfoServiceClient(BindingFactory.CreateBinding(AppSettings.UseSecureBinding), ServersFixture.Address("HxCustomerInfoService.svc"));
                client.Open();
                // The handler runs on another thread; the event hands the answer back to the
                // waiting test.
                client.GetCustomerInfoCompleted += (sender, e) => { answer = e; done.Set(); };
                client.GetCustomerInfoAsync(referenceNumber, requestId);
                // The 30-second limit makes a lost reply fail the test instead of hanging it.
                Assert.True(done.WaitOne(TimeSpan.FromSeconds(30)));
                client.Close();
            }
            return answer;
        }

        [Fact]
        public void GetCustomerInfoFindsTheCustomerByReferenceNumber()
        {
            Guid requestId = Guid.NewGuid();
            // The spaces around the number show that the lookup trims it.
            GetCustomerInfoCompletedEventArgs e = Lookup(" C10002 ", requestId);
            Assert.Null(e.Error);
            // The request id comes back unchanged as UserState, which lets the caller match the
            // reply to its request.
            Assert.Equal(requestId, (Guid)e.UserState);
            Customer customer = e.Result;
            Assert.Equal("Acme Process Heating", customer.CompanyName);
            Assert.Equal(new[] { "400 Mill Street" }, customer.AddressLines);
        }

        // The view model takes a null customer as "not loaded".
        [Fact]
        public void GetCustomerInfoOfAnUnknownNumberIsNull()
        {
            GetCustomerInfoCompletedEventArgs e = Lookup("C99999", Guid.NewGuid());
            Assert.Null(e.Error);
            // An unknown number is not an error; it comes back as a null result.
            Assert.Null(e.Result);
        }
    }
}
