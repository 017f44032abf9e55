<%@ Page Language="C#" AutoEventWireup="true" Inherits="YABE.Views.Admin.List" %>
<asp:Content ContentPlaceHolderID="MainContentPlaceHolder" runat="server">
    <h2>Posts</h2>
    <p>
        <label for="month">Month</label>
        <select id="month" onchange="loadPosts()">
            <option value="">All</option>
            <% foreach (DateTime month in (List<DateTime>)Model) { %>
            <option value="<%= month.ToString("yyyy/MM") %>"><%= month.ToString("MMMM yyyy") %></option>
            <% } %>
        </select>
    </p>
    <table>
        <tbody id="posts"></tbody>
    </table>
    <script type="text/javascript">
        // JsonController answers POST only.
        function postJson(url, done) {
            var request = new XMLHttpRequest();
            request.open('POST', url);
            request.onload = function () { done(JSON.parse(request.responseText)); };
            request.send();
        }

        function addLink(row, text, url) {
            var link = document.createElement('a');
            link.href = url;
            link.textContent = text;
            row.insertCell(-1).appendChild(link);
            return link;
        }

        function loadPosts() {
            var month = document.getElementById('month').value;
            postJson('<%= Url.Content("~/Json/Posts") %>' + (month ? '/' + month : ''), function (posts) {
                var rows = document.getElementById('posts');
                rows.innerHTML = '';
                posts.forEach(function (post) {
                    var row = rows.insertRow(-1);
                    row.insertCell(-1).textContent = new Date(parseInt(post.Created.substr(6))).toLocaleDateString();
                    addLink(row, post.Title, post.Url);
                    addLink(row, 'Edit', post.EditUrl);
                    addLink(row, 'Delete', '#').onclick = function () {
                        if (confirm('Delete "' + post.Title + '"?')) {
                            postJson(post.DeleteUrl, function () { rows.removeChild(row); });
                        }
                        return false;
                    };
                });
            });
        }

        loadPosts();
    </script>
</asp:Content>
