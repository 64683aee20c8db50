/*
 * Provides user, account and transaction calls. LoginUser and simulateCallWeb send real HTTP
 * requests, but each method that returns data builds that data locally: users with set field
 * values, a balance of 100, generated transaction pages, or exceptions for particular inputs. The
 * handler field and its cookie container are shared by every HttpClient that LoginUser creates, so
 * cookies from the login response stay with this instance.
 */
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using fenmeRen.Config;
using Newtonsoft.Json;
using fenmeRen.Model;
using System;
using System.Collections.Generic;

namespace fenmeRen.Restful
{
    public class RestfulUserDao
    {
        /// <summary>
        /// Created once per instance; simulateCallWeb builds its own handler instead of using this
        /// one.
        /// </summary>
        private HttpClientHandler httpClientHandler; 
        public RestfulUserDao()
        {
            httpClientHandler = new HttpClientHandler()
            {
                CookieContainer = new CookieContainer()
            };
        }


        public async Task<YUser> LoginUser(string login, string password)
        { 
            string requestStr = AppConfig.HostURL + "/api/user/login";

            var httpClient = new HttpClient(httpClientHandler);
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, requestStr);
            request.Content = new StringContent(JsonConvert.SerializeObject(new YUser { LoginName = login, Password = password }), System.Text.Encoding.UTF8, "application/json");

            // Awaited before the login check, so a failed request throws here whatever the login
            // is; the returned user depends on the login argument, not on the response.
            HttpResponseMessage response = await httpClient.SendAsync(request);

            // The login "b" yields null; any other login yields a student user with Id 21.
            if (login == "b") {
                return null;
            }

            return new YUser() {
                LoginName = login,
                Id = 21,
                FirstName = "Test user",
                Password = login,
                UsertypeStr = "student",
                Email = "testuser@students.example"
            };
        }

        /// <summary>
        /// Uses the given id; every other field is the same whatever the id.
        /// </summary>
        public YUser QueryUserById(int id)
        {
            return new YUser() { LoginName = "student1", Id = id, FirstName = "Test user", LastName = string.Empty, Password = "login", UsertypeStr = "student", Email = "testuser@students.example" };
        }

        /// <summary>
        /// Follows LoginUser's rule: "b" gives null, and any other login gives a user with Id 21
        /// and that login.
        /// </summary>
        public YUser QueryUserByLogin(string login)
        {
            if (login == "b")
            {
                return null;
            }
            return new YUser() { LoginName = login, Id = 21, FirstName = "Test user", LastName = string.Empty, Password = login };
            
        }
        /// <summary>
        /// Throws for one particular email; otherwise returns the same object with its Id set to
        /// 21, so the caller's instance is changed.
        /// </summary>
        public async Task<YUser> RegisterUser(YUser user)
        {
            if (user.Email == "a@a.com")
            {
                throw new Exception("Login already exists");
            }
            user.Id = 21;
            return user;
        }

        public bool RetrievePasswordByEmail(string email)
        {
            if (email == "a@a.com")
            {
                throw new Exception("Cannot find account that matches the email");
            }
            return true;
        }

        public YAccount GetMyAccount()
        {
            return new YAccount()
            {
                CurrentBalance = 100,
                LastUpdatedDtUtc = System.DateTime.Now
            };
        }

        public List<YTransaction> GetMyTransactions(int from, int size)
        {
            List<YTransaction> res = new List<YTransaction>();
            // From offset 10 onward a page holds one item fewer: from 0 with size 20 gives 20
            // items, and from 10 with size 20 gives 19. A size of 0 or less gives an empty list.
            if (from >= 10)
            {
                size -= 1; // simulate reaching the end
            }
            for (int i = 0; i < size; ++i)
            {
                YTransaction tran = new YTransaction()
                {
                    Amount = 1,
                    DeductAddType = "deduct",
                    Description = "Charged with consultant service" + i,
                    TransactionType = 4,
                    TransactionDate = new DateTime()
                };
                res.Add(tran);
            }
            return res;
        }
        public bool ResetPassword(string newpassword)
        {
            return true;
        }

        public YUser ChangeProfile(YUser u)
        {
            // Convert.ToBase64String throws ArgumentNullException when Avatardata is null, so a
            // profile without an avatar fails here; otherwise the same object is returned.
            string avatarBase64 = System.Convert.ToBase64String(u.Avatardata);
            return u;
        }

        public void Logoff()
        {
        }

        // This function is for simulating the call the web
        public async Task simulateCallWeb()
        {
            string weatherUrl = AppConfig.WeatherURL + "/findNearByWeatherJSON?lat=34.265955&lng=-118.640516&username=demo";

            var httpClientHandler = new HttpClientHandler();
            httpClientHandler.CookieContainer = new CookieContainer();
            var httpClient = new HttpClient(httpClientHandler);
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, weatherUrl);

            HttpResponseMessage response = await httpClient.SendAsync(request);
        }

        public void ApplyTransactionToMyAccount(YTransaction tran)
        {
        }


        /// <summary>
        /// Blocks the calling thread for two seconds by calling Wait instead of awaiting.
        /// </summary>
        public static void simulateWait2Seconds()
        {
            Task task = Task.Delay(TimeSpan.FromMilliseconds(2000));
            task.Wait();
        }

    }
}
