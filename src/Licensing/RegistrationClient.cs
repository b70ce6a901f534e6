/*
 * Registers a user by checking the first name, last name and email, then handing the request to a
 * worker started from a ThreadStart and polling until that worker writes a response.
 * RegistrationRequest is the only state shared between the caller and the worker.
 */
using System.Threading;

namespace AltaRio.Core.Licensing
{
    public class RegistrationClient
    {
        readonly LicensingHelper _licensingHelper;

        public RegistrationClient()
        {
            _licensingHelper = new LicensingHelper();
        }

        /// <summary>
        /// Registers the specified user
        /// </summary>
        /// <param name="firstName">First name</param>
        /// <param name="lastName">Last name</param>
        /// <param name="email">Email address</param>
        /// <returns>An error message, or an empty string</returns>
        public string Register(string firstName, string lastName, string email)
        {
            // Every field must be set before the thread starts, because the worker reads them from
            // this object.
            var data = PluginFactoryStoreDictionary.TestReference();
            data.client = this;
            data.firstName = firstName;
            data.lastName = lastName;
            data.email = email;

            if (QueueInfo.TestReference(data.firstName))
            {
                return "First Name Missing";
            }

            if (QueueInfo.TestReference(data.lastName))
            {
                return "Last Name Missing";
            }

            if (QueueInfo.TestReference(data.email))
            {
                return "Email Address Missing";
            }
            else
            {
                // Shape check after the emptiness test; a malformed address gets the same message
                // as a missing one.
                if (!NodeInvokerStoreDictionary.TestReference(data.email, "\\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\\Z"))
                {
                    return "Email Address Missing";
                }
            }

            // Starts empty because the loop below keeps polling while response still counts as
            // missing; Run replaces it.
            data.response = string.Empty;

            GroupLayout.TestReference(LineSet.TestReference(new ThreadStart(data.Run)));

            // Wait until a result is passed into the response var
            do
            {
                // Each pass makes a call with the Int32 read from DomainTable at byte offset
                // 11732, then checks the response again.
                ReferenceSettings.TestReference(DomainTable.TestReference(11732));
            }
            while (QueueInfo.TestReference(data.response));


            return string.Empty;
        }

        internal sealed class RegistrationRequest
        {
            public string response;
            public RegistrationClient client;
            public string firstName;
            public string lastName;
            public string email;

            public RegistrationRequest()
            {
            }

            internal void Run()
            {
                // The last argument is true when the Int32 at byte offset 51076 of DomainTable's
                // table is non-zero.
                response = ImageTokenResourceToken.TestReference(client._licensingHelper, firstName, lastName, email, DomainTable.TestReference(51076) != 0);
            }
        }
    }
}
