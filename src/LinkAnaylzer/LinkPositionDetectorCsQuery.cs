/*
 * Classifies where a hyperlink sits on a crawled page and writes the result into
 * link.LinkLocation. Detect first looks at the page URL's path and query, and a profile-like path
 * settles the answer as Profile without reading the DOM. Otherwise it climbs from the anchor's
 * parent toward the root, handing each ancestor to IsMatch. IsMatch tests the element's class and
 * id tokens against keyword groups through the Is…/…Names pairs, then falls back to its tag name.
 * The climb ends at the first ancestor that matches, at body, at the top of the tree, or on any
 * exception.
 */
using System;
using AltaRio.Core.Utilities;

namespace AltaRio.Core.LinkAnaylzer
{
    /// <summary>
    /// Holds no state, so one instance can classify any number of links; every result leaves
    /// through the Link passed in.
    /// </summary>
    internal class LinkPositionDetectorCsQuery
    {
        /// <summary>
        /// Starts from anchor.ParentNode, so the anchor element's own class, id and tag are never
        /// tested. When no ancestor matches, LinkLocation ends as Unknown, because IsMatch writes
        /// Unknown on every miss. If the anchor's parent is body or null, IsMatch never runs and
        /// the field keeps its earlier value.
        /// </summary>
        internal void Detect(Url url, Link link, CsQuery.IDomObject anchor)
        {
            var element = anchor.ParentNode;

            // The tests below are case-insensitive substring searches over path and query
            // together, so /Users/42, /userguide and ?next=/profile all count as profile paths.
            var path = url.Uri.PathAndQuery;

            if (!string.IsNullOrEmpty(path))
            {
                if (path.IndexOf("/users", StringComparison.OrdinalIgnoreCase) > -1 ||
                    path.IndexOf("/user", StringComparison.OrdinalIgnoreCase) > -1 ||
                    path.IndexOf("/author", StringComparison.OrdinalIgnoreCase) > -1 ||
                    path.IndexOf("/authors", StringComparison.OrdinalIgnoreCase) > -1 ||
                    path.IndexOf("/profile", StringComparison.OrdinalIgnoreCase) > -1 ||
                    path.IndexOf("/profiles", StringComparison.OrdinalIgnoreCase) > -1 ||
                    path.IndexOf("/memberlist", StringComparison.OrdinalIgnoreCase) > -1 ||
                    path.IndexOf("/showuser", StringComparison.OrdinalIgnoreCase) > -1)
                {
                    // Returning here skips the DOM walk entirely, so the page URL alone decides
                    // Profile, even for links sitting in a header or footer.
                    link.LinkLocation = LinkLocationEnum.Profile;
                    return;
                }
            }

            // Process from the bottom up
            while (element != null)
            {
                // Any exception while reading a node ends detection through the catch below.
                // LinkLocation then keeps whatever the last IsMatch call wrote.
                try
                {
                    // Lowercasing lets the body test and IsMatch's tag checks compare against
                    // lowercase names however the DOM reports them.
                    var tagName = element.NodeName.ToLower();

                    // Reaching body stops the climb, so body and anything above it are never
                    // classified.
                    if (tagName == "body")
                    {
                        return;
                    }

                    // IsMatch writes LinkLocation itself; true only tells the loop to stop, so an
                    // outer ancestor cannot overwrite a nearer one's label. For example, a link
                    // inside div.comment inside div.sidebar gets Comments.
                    if (IsMatch(url, link, element, tagName))
                    {
                        break;
                    }

                    // Moves up one level; a null parent ends the loop.
                    element = element.ParentNode;
                }
                catch (Exception)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Tests one ancestor and always writes LinkLocation: the found label with true, or Unknown
        /// with false. Class and id checks run only when at least one of them is non-empty, and
        /// they run before the tag checks, so &lt;aside class="comments"&gt; becomes Comments, not
        /// Sidebar. The order of the checks is the precedence. For example, class "sponsor-sidebar"
        /// hits IsAdvert before IsSidebar and becomes Advert.
        /// </summary>
        private bool IsMatch(Url url, Link linkInformation, CsQuery.IDomObject parent, string tagName)
        {
            var classAttribute = parent.Attributes["class"];
            var idAttribute = parent.Attributes["id"];

            if (!string.IsNullOrEmpty(classAttribute) || !string.IsNullOrEmpty(idAttribute))
            {
                // First off, check if the site is a forum or blog.
                // Sites like these use very specific locations for endorsing links
                if (url.SiteType == Scrapers.SiteTypeEnum.Blog)
                {
                    // On blogs, comment and post names are tried before the general order, which
                    // would check trackback first. So class "comment-trackback" gives Comments on
                    // a blog and Trackback elsewhere.
                    if (IsComment(classAttribute, idAttribute))
                    {
                        linkInformation.LinkLocation = LinkLocationEnum.Comments;
                        return true;
                    }

                    if (IsPost(classAttribute, idAttribute))
                    {
                        linkInformation.LinkLocation = LinkLocationEnum.Post;
                        return true;
                    }
                }

                if (url.SiteType == Scrapers.SiteTypeEnum.Forum)
                {
                    // On forums, profile and signature names win over every general check.
                    // Elsewhere, profile is tried only after header and footer, and signature is
                    // never tested, so "footer-profile" gives Profile on a forum but Footer on
                    // other sites.
                    if (IsProfile(classAttribute, idAttribute))
                    {
                        linkInformation.LinkLocation = LinkLocationEnum.Profile;
                        return true;
                    }

                    if (IsSignature(classAttribute, idAttribute))
                    {
                        linkInformation.LinkLocation = LinkLocationEnum.Signature;
                        return true;
                    }
                }

                // Still here? Run through the general checks
                if (IsTrackback(classAttribute, idAttribute))
                {
                    linkInformation.LinkLocation = LinkLocationEnum.Trackback;
                    return true;
                }

                if (IsComment(classAttribute, idAttribute))
                {
                    linkInformation.LinkLocation = LinkLocationEnum.Comments;
                    return true;
                }

                if (IsPost(classAttribute, idAttribute))
                {
                    linkInformation.LinkLocation = LinkLocationEnum.Post;
                    return true;
                }

                if (IsBio(classAttribute, idAttribute))
                {
                    linkInformation.LinkLocation = LinkLocationEnum.Bio;
                    return true;
                }

                if (IsAdvert(classAttribute, idAttribute))
                {
                    linkInformation.LinkLocation = LinkLocationEnum.Advert;
                    return true;
                }

                if (IsSidebar(classAttribute, idAttribute))
                {
                    linkInformation.LinkLocation = LinkLocationEnum.Sidebar;
                    return true;
                }

                if (IsHeader(classAttribute, idAttribute))
                {
                    linkInformation.LinkLocation = LinkLocationEnum.Header;
                    return true;
                }

                if (IsFooter(classAttribute, idAttribute))
                {
                    linkInformation.LinkLocation = LinkLocationEnum.Footer;
                    return true;
                }

                if (IsProfile(classAttribute, idAttribute))
                {
                    linkInformation.LinkLocation = LinkLocationEnum.Profile;
                    return true;
                }

                // Content is tried last. Its keywords include main, text, body, center and copy,
                // which occur in many names, so every earlier group takes priority.
                if (IsContent(classAttribute, idAttribute))
                {
                    linkInformation.LinkLocation = LinkLocationEnum.Content;
                    return true;
                }
            }

            // Tag names are reached only when no class or id keyword matched, so a <footer> with
            // unrecognised or no names still gives Footer.
            if (!string.IsNullOrEmpty(tagName))
            {

                if (tagName == "header")
                {
                    linkInformation.LinkLocation = LinkLocationEnum.Header;
                    return true;
                }

                if (tagName == "footer")
                {
                    linkInformation.LinkLocation = LinkLocationEnum.Footer;
                    return true;
                }

                if (tagName == "article")
                {
                    linkInformation.LinkLocation = LinkLocationEnum.Post;
                    return true;
                }

                if (tagName == "aside")
                {
                    linkInformation.LinkLocation = LinkLocationEnum.Sidebar;
                    return true;
                }

            }

            // Writing Unknown on each miss means a full unsuccessful climb leaves Unknown rather
            // than an older value.
            linkInformation.LinkLocation = LinkLocationEnum.Unknown;
            return false;
        }

        /// <summary>
        /// Class is tested before id, and id is consulted only when class gave no match; every Is…
        /// method below has this same shape.
        /// </summary>
        private bool IsHeader(string classAttribute, string idAttribute)
        {
            var match = false;

            if (!string.IsNullOrEmpty(classAttribute))
            {
                match = HeaderNames(classAttribute);
            }

            if (!match && !string.IsNullOrEmpty(idAttribute))
            {
                match = HeaderNames(idAttribute);
            }

            return match;
        }

        /// <summary>
        /// Tests tokens in order with substring matches. A token containing "content" returns false
        /// at once, even if a later token would match: "content header" gives false, while "header
        /// content" gives true on its first token. Substring matching also makes topbar, navigation
        /// and masthead match.
        /// </summary>
        private bool HeaderNames(string value)
        {
            // Only the space character separates tokens; tabs or line breaks inside the attribute
            // leave words joined in one token, which substring matching still searches.
            var items = value.ToLower().Split(new[] {" "}, StringSplitOptions.RemoveEmptyEntries);

            foreach (var item in items)
            {
                if (item.IndexOf("content", StringComparison.OrdinalIgnoreCase) > -1) return false;

                if (item.IndexOf("header", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("top", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("head", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("hdr", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("nav", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("banner", StringComparison.OrdinalIgnoreCase) > -1) return true;
            }

            return false;
        }

        private bool IsFooter(string classAttribute, string idAttribute)
        {
            var match = false;

            if (!string.IsNullOrEmpty(classAttribute))
            {
                match = FooterNames(classAttribute);
            }

            if (!match && !string.IsNullOrEmpty(idAttribute))
            {
                match = FooterNames(idAttribute);
            }

            return match;
        }

        /// <summary>
        /// Uses the same content veto as HeaderNames, so "content footer" is false and "footer
        /// content" is true. Bottom and ftr also count, so page-bottom matches.
        /// </summary>
        private bool FooterNames(string value)
        {
            var items = value.ToLower().Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var item in items)
            {
                if (item.IndexOf("content", StringComparison.OrdinalIgnoreCase) > -1) return false;
                if (item.IndexOf("footer", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("bottom", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("ftr", StringComparison.OrdinalIgnoreCase) > -1) return true;
            }

            return false;
        }

        private bool IsSidebar(string classAttribute, string idAttribute)
        {
            var match = false;

            if (!string.IsNullOrEmpty(classAttribute))
            {
                match = SidebarNames(classAttribute);
            }

            if (!match && !string.IsNullOrEmpty(idAttribute))
            {
                match = SidebarNames(idAttribute);
            }

            return match;
        }

        /// <summary>
        /// Content, main and inside veto a token before any sidebar keyword is tried, so
        /// "main-sidebar" returns false. Blogroll matches through roll.
        /// </summary>
        private bool SidebarNames(string value)
        {
            var items = value.ToLower().Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var item in items)
            {
                if (item.IndexOf("content", StringComparison.OrdinalIgnoreCase) > -1) return false;
                if (item.IndexOf("main", StringComparison.OrdinalIgnoreCase) > -1) return false;
                if (item.IndexOf("inside", StringComparison.OrdinalIgnoreCase) > -1) return false;
                if (item.IndexOf("sidebar", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("side", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("secondary", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("roll", StringComparison.OrdinalIgnoreCase) > -1) return true;
            }

            return false;
        }

        private bool IsBio(string classAttribute, string idAttribute)
        {
            var match = false;

            if (!string.IsNullOrEmpty(classAttribute))
            {
                match = BioNames(classAttribute);
            }

            if (!match && !string.IsNullOrEmpty(idAttribute))
            {
                match = BioNames(idAttribute);
            }

            return match;
        }

        /// <summary>
        /// There are no veto words here, so any token containing one of these keywords matches,
        /// such as "author-box". IsMatch runs IsPost first, so "guest-post" is labelled Post, not
        /// Bio.
        /// </summary>
        private bool BioNames(string value)
        {
            var items = value.ToLower().Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var item in items)
            {
                if (item.IndexOf("author", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("bio", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("contributor", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("guest", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("writer", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("uawlinks", StringComparison.OrdinalIgnoreCase) > -1) return true;
            }

            return false;
        }

        private bool IsContent(string classAttribute, string idAttribute)
        {
            var match = false;

            if (!string.IsNullOrEmpty(classAttribute))
            {
                match = ContentNames(classAttribute);
            }

            if (!match && !string.IsNullOrEmpty(idAttribute))
            {
                match = ContentNames(idAttribute);
            }

            return match;
        }

        /// <summary>
        /// Returns true on the first token containing any keyword, for example "maintext" through
        /// main. Because IsMatch tries IsPost first, tokens with post or entry are already labelled
        /// Post before this runs.
        /// </summary>
        private bool ContentNames(string value)
        {
            var items = value.ToLower().Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var item in items)
            {
                if (item.IndexOf("post", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("entry", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("centercontainerm", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("content", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("primary", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("copy", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("article", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("main", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("text", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("body", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("center", StringComparison.OrdinalIgnoreCase) > -1) return true;
            }

            return false;
        }

        private bool IsPost(string classAttribute, string idAttribute)
        {
            var match = false;

            if (!string.IsNullOrEmpty(classAttribute))
            {
                match = PostNames(classAttribute);
            }

            if (!match && !string.IsNullOrEmpty(idAttribute))
            {
                match = PostNames(idAttribute);
            }

            return match;
        }

        /// <summary>
        /// Substring matching makes postbox, hentry and entry-title all count as Post.
        /// </summary>
        private bool PostNames(string value)
        {
            var items = value.ToLower().Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var item in items)
            {
                if (item.IndexOf("post", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("entry", StringComparison.OrdinalIgnoreCase) > -1) return true;
            }

            return false;
        }

        private bool IsAdvert(string classAttribute, string idAttribute)
        {
            var match = false;

            if (!string.IsNullOrEmpty(classAttribute))
            {
                match = AdvertNames(classAttribute);
            }

            if (!match && !string.IsNullOrEmpty(idAttribute))
            {
                match = AdvertNames(idAttribute);
            }

            return match;
        }

        /// <summary>
        /// Banner also appears in HeaderNames, but IsMatch tests IsAdvert before IsHeader, so
        /// "top-banner" becomes Advert.
        /// </summary>
        private bool AdvertNames(string value)
        {
            var items = value.ToLower().Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var item in items)
            {
                if (item.IndexOf("banner", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("advert", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("sponsor", StringComparison.OrdinalIgnoreCase) > -1) return true;
            }

            return false;
        }

        private bool IsComment(string classAttribute, string idAttribute)
        {
            var match = false;

            if (!string.IsNullOrEmpty(classAttribute))
            {
                match = CommentNames(classAttribute);
            }

            if (!match && !string.IsNullOrEmpty(idAttribute))
            {
                match = CommentNames(idAttribute);
            }

            return match;
        }

        /// <summary>
        /// Reply counts as a comment, so commentlist, comments and reply-form all match.
        /// </summary>
        private bool CommentNames(string value)
        {
            var items = value.ToLower().Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var item in items)
            {
                if (item.IndexOf("comment", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("reply", StringComparison.OrdinalIgnoreCase) > -1) return true;
            }

            return false;
        }

        private bool IsTrackback(string classAttribute, string idAttribute)
        {
            var match = false;

            if (!string.IsNullOrEmpty(classAttribute))
            {
                match = TrackbackNames(classAttribute);
            }

            if (!match && !string.IsNullOrEmpty(idAttribute))
            {
                match = TrackbackNames(idAttribute);
            }

            return match;
        }

        /// <summary>
        /// In the general order, trackback names are tested before comment names, so
        /// "pingback-comment" gives Trackback except on blogs, where it gives Comments.
        /// </summary>
        private bool TrackbackNames(string value)
        {
            var items = value.ToLower().Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var item in items)
            {
                if (item.IndexOf("trackback", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("pingback", StringComparison.OrdinalIgnoreCase) > -1) return true;
            }

            return false;
        }

        private bool IsOtherSide(string classAttribute, string idAttribute, string tagName)
        {
            var match = false;

            if (!string.IsNullOrEmpty(classAttribute))
            {
                match = OtherSideNames(classAttribute);
            }

            if (!match && !string.IsNullOrEmpty(idAttribute))
            {
                match = OtherSideNames(idAttribute);
            }

            return match;
        }

        private bool OtherSideNames(string value)
        {
            var items = value.ToLower().Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var item in items)
            {
                if (item.IndexOf("left", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("right", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("col", StringComparison.OrdinalIgnoreCase) > -1) return true;
                if (item.IndexOf("links", StringComparison.OrdinalIgnoreCase) > -1) return true;
            }

            return false;
        }

        private bool IsSignature(string classAttribute, string idAttribute)
        {
            var match = false;

            if (!string.IsNullOrEmpty(classAttribute))
            {
                match = SignatureNames(classAttribute);
            }

            if (!match && !string.IsNullOrEmpty(idAttribute))
            {
                match = SignatureNames(idAttribute);
            }

            return match;
        }

        /// <summary>
        /// Reached only for forum pages; a token such as "post-signature" matches here before
        /// IsPost is tried.
        /// </summary>
        private bool SignatureNames(string value)
        {
            var items = value.ToLower().Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var item in items)
            {
                if (item.IndexOf("signature", StringComparison.OrdinalIgnoreCase) > -1) return true;
            }

            return false;
        }

        private bool IsProfile(string classAttribute, string idAttribute)
        {
            var match = false;

            if (!string.IsNullOrEmpty(classAttribute))
            {
                match = ProfileNames(classAttribute);
            }

            if (!match && !string.IsNullOrEmpty(idAttribute))
            {
                match = ProfileNames(idAttribute);
            }

            return match;
        }

        /// <summary>
        /// IsMatch uses this twice: ahead of everything on forums, and after header and footer
        /// elsewhere. So "header-profile" gives Header on non-forum pages.
        /// </summary>
        private bool ProfileNames(string value)
        {
            var items = value.ToLower().Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var item in items)
            {
                if (item.IndexOf("profile", StringComparison.OrdinalIgnoreCase) > -1) return true;
            }

            return false;
        }
    }
}
