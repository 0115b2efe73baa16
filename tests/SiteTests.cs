using System.Net;
using Xunit;

// Talks HTTP to the site that ./run.sh test serves on a fresh database.
public class SiteTests
{
    readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false })
    {
        BaseAddress = new Uri("http://127.0.0.1:8080/")
    };

    async Task<string> Page(string url)
    {
        var response = await client.GetAsync(url);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return await response.Content.ReadAsStringAsync();
    }

    async Task<string> Redirect(string url, HttpContent form = null)
    {
        var response = form == null ? await client.GetAsync(url) : await client.PostAsync(url, form);
        Assert.Equal(HttpStatusCode.Found, response.StatusCode);
        return response.Headers.Location.OriginalString;
    }

    [Fact]
    public async Task HomePageAnswersAndAdminPagesNeedALogin()
    {
        Assert.Contains("Welcome", await Page("/"));
        Assert.Equal("/", await Redirect("/Admin/Index"));
    }
}
