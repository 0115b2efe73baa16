/*
 * End-to-end tests that drive the running site over HTTP. Send chooses GET or POST, Page requires
 * a 200 and returns the body, and Redirect returns the Location header. xUnit creates a new class
 * instance for each test, so each test gets a new client and cookie jar and starts logged out. The
 * database is shared, so each test adds items under its own name.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

// Talks HTTP to the site that ./run.sh test serves.
public class SiteTests
{
    /// <summary>
    /// Redirects are not followed, so the 302 stays visible to Redirect. The handler's cookies
    /// carry the session from one call to the next within a test.
    /// </summary>
    readonly HttpClient client = new(new HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = new("http://127.0.0.1:8080/") };

    async Task<HttpResponseMessage> Send(string url, HttpContent form = null) =>
        form == null ? await client.GetAsync(url) : await client.PostAsync(url, form);

    async Task<string> Page(string url, HttpContent form = null)
    {
        var response = await Send(url, form);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return await response.Content.ReadAsStringAsync();
    }

    /// <summary>
    /// Returns null when there is no Location header, for example on a 200 page. OriginalString
    /// keeps the relative form, such as "/Admin".
    /// </summary>
    async Task<string> Redirect(string url, HttpContent form = null) => (await Send(url, form)).Headers.Location?.OriginalString;

    /// <summary>
    /// Pairs consecutive strings as name and value, so Form("email","a","password","b") sends
    /// email=a&amp;password=b. With an odd count the last chunk has one element and f[1] throws.
    /// </summary>
    static HttpContent Form(params string[] fields) =>
        new FormUrlEncodedContent(fields.Chunk(2).Select(f => KeyValuePair.Create(f[0], f[1])));

    /// <summary>
    /// Sends a single part named "file" whose filename is name and whose body is text.
    /// Upload("up.png") sends "text", which /Files/up.png later returns.
    /// </summary>
    static MultipartFormDataContent Upload(string name, string text = "text") => new() { { new StringContent(text), "file", name } };

    static HttpContent Login(string email, string password) => Form("email", email, "password", password);

    /// <summary>
    /// Logs in as admin first, which leaves the admin session on this client. It then posts
    /// name.png with the body "image" and a Name field.
    /// </summary>
    async Task AddItem(string name)
    {
        Assert.Equal("/Admin", await Redirect("/Login/Admin", Login("admin@shop.local", "admin")));
        var form = Upload(name + ".png", "image");
        form.Add(new StringContent(name), "Name");
        await Page("/Admin/AddItem", form);
    }

    /// <summary>
    /// Takes the first id=digits that follows the name on the edit list. When nothing matches it
    /// returns "", because a failed match's group value is empty.
    /// </summary>
    async Task<string> IdOf(string name) => Regex.Match(await Page("/Admin/EditItem"), name + ".*?id=(\\d+)").Groups[1].Value;

    [Fact]
    public async Task PublicPagesAnswerAndOthersNeedALogin()
    {
        Assert.Contains("Welcome", await Page("/"));
        Assert.Contains("About", await Page("/About/About"));
        Assert.Contains("Videos", await Page("/Home/videos"));
        // Without a session, each of these pages redirects to "/".
        foreach (var page in new[] { "/Admin/Index", "/Home/Upload", "/AddToCart/Add", "/Admin/AddItem", "/Admin/DeleteItem1?id=1" })
            Assert.Equal("/", await Redirect(page));
    }

    [Fact]
    public async Task SignUpThenLogIn()
    {
        // An empty email shows the view with "needed". Later, a non-admin posting to /Login/Admin
        // gets "Wrong", just as a bad password does.
        Assert.Contains("needed", await Page("/Login/Signup", Login("", "pw")));
        Assert.Equal("/Login", await Redirect("/Login/Signup", Login("user@shop.local", "pw")));
        Assert.Contains("Wrong", await Page("/Login", Login("user@shop.local", "bad")));
        Assert.Contains("Wrong", await Page("/Login/Admin", Login("user@shop.local", "pw")));
        Assert.Equal("/", await Redirect("/Login", Login("user@shop.local", "pw")));
    }

    [Fact]
    public async Task UserUploadsAnImageAndSeesTheCart()
    {
        await AddItem("Cart");
        // The buyer signs up and logs in on the same client, which still holds the admin session
        // from AddItem.
        await Redirect("/Login/Signup", Login("buyer@shop.local", "pw"));
        await Redirect("/Login", Login("buyer@shop.local", "pw"));
        // A .txt upload is rejected, and so is "Cart.png", the file AddItem has just stored.
        foreach (var name in new[] { "up.txt", "Cart.png" })
            Assert.Equal(HttpStatusCode.BadRequest, (await Send("/Home/Upload", Upload(name))).StatusCode);
        await Page("/Home/Upload", Upload("up.png"));
        Assert.Equal("text", await Page("/Files/up.png"));
        Assert.Contains("Cart <img", await Page("/AddToCart/Add"));
    }

    [Fact]
    public async Task AdminAddsAnItemThatListsAndSearchesShow()
    {
        await AddItem("Found");
        Assert.Equal(HttpStatusCode.BadRequest, (await Send("/Admin/AddItem", Upload("Found.txt"))).StatusCode);
        foreach (var list in new[] { "/Admin/Gallary", "/Admin/ViewAllItems", "/Home/Gallary", "/Admin/search2?search=Found",
            "/Admin/search3?search=Found", "/Home/search_Books?search=Found" })
            Assert.Contains("Found <img src=\"/Files/Found.png\"", await Page(list));
        // A partial term finds no item in search_Books, while search2 answers with a page
        // containing CheckUserName.
        Assert.DoesNotContain("<img", await Page("/Home/search_Books?search=Foun"));
        Assert.Contains("CheckUserName", await Page("/Admin/search2?search=Foun"));
        Assert.Equal("image", await Page("/Files/Found.png"));
        // CheckUserName answers "true" only for the exact item name; "Foun" gives "false".
        Assert.Equal("true", await Page("/Admin/CheckUserName?search=Found"));
        Assert.Equal("false", await Page("/Admin/CheckUserName?search=Foun"));
    }

    [Fact]
    public async Task AdminEditsAnItemInPlace()
    {
        await AddItem("Old");
        string id = await IdOf("Old");
        Assert.Contains("value=\"Old\"", await Page("/Admin/Update?id=" + id));
        // The test assumes no item with id 999 exists.
        Assert.Equal(HttpStatusCode.NotFound, (await Send("/Admin/Update?id=999")).StatusCode);
        // Posting an existing IID with a new Name updates that row, so the id stays the same.
        await Page("/Admin/AddItem", Form("IID", id, "Name", "New", "Path", "Old.png"));
        Assert.Equal(id, await IdOf("New"));
    }

    [Fact]
    public async Task AdminDeletesAnItemThenLogsOut()
    {
        await AddItem("Gone");
        Assert.Equal("/Admin", await Redirect("/Admin/DeleteItem1?id=" + await IdOf("Gone")));
        Assert.DoesNotContain("Gone", await Page("/Admin/DelItem"));
        // Logout redirects to the admin login and ends the session, so DelItem then redirects to
        // "/".
        Assert.Equal("/Login/Admin", await Redirect("/Admin/Logout"));
        Assert.Equal("/", await Redirect("/Admin/DelItem"));
    }
}
