-- The blog's store, in SQLite's dialect: the tables of the LINQ to SQL mappings in Models/.
-- INTEGER PRIMARY KEY columns are the IDENTITY keys, numbered by SQLite.

CREATE TABLE Posts (
    PostID INTEGER PRIMARY KEY,
    Title NVARCHAR(256) NOT NULL,
    Body TEXT NOT NULL,
    Description TEXT,
    Author NVARCHAR(256),
    Categories NVARCHAR(256),
    Created DATETIME NOT NULL,
    Modified DATETIME NOT NULL,
    IsPublic BIT NOT NULL DEFAULT 1,
    Syndicated BIT NOT NULL DEFAULT 1,
    ShowOnFrontPage BIT NOT NULL DEFAULT 1,
    AllowComments BIT NOT NULL DEFAULT 1
);

CREATE TABLE Comments (
    CommentID INTEGER PRIMARY KEY,
    PostID INT NOT NULL REFERENCES Posts (PostID),
    Author NVARCHAR(256),
    Email NVARCHAR(256),
    Url NVARCHAR(256),
    Comments TEXT,
    Created DATETIME NOT NULL,
    Modified DATETIME NOT NULL,
    IsApproved BIT NOT NULL DEFAULT 0,
    ClientIP NVARCHAR(50)
);

CREATE TABLE Tags (
    TagID INTEGER PRIMARY KEY,
    TagName NVARCHAR(256) NOT NULL
);

CREATE TABLE PostTags (
    PostTagID INTEGER PRIMARY KEY,
    PostID INT NOT NULL REFERENCES Posts (PostID),
    TagID INT NOT NULL REFERENCES Tags (TagID)
);

-- A deleted post takes its comments and tags with it.
CREATE TRIGGER PostsDelete AFTER DELETE ON Posts
BEGIN
    DELETE FROM Comments WHERE PostID = old.PostID;
    DELETE FROM PostTags WHERE PostID = old.PostID;
END;

-- How many posts carry each tag.
CREATE VIEW vwTagCounts AS
    SELECT Tags.TagName AS Tag, COUNT(PostTags.PostID) AS TagCount
    FROM Tags JOIN PostTags ON PostTags.TagID = Tags.TagID
    GROUP BY Tags.TagID, Tags.TagName;

CREATE TABLE Links (
    LinkID INTEGER PRIMARY KEY,
    Title NVARCHAR(256) NOT NULL,
    Url NVARCHAR(512) NOT NULL,
    LinkDate DATETIME NOT NULL
);

CREATE TABLE BlogRolls (
    BlogRollID INTEGER PRIMARY KEY,
    Title NVARCHAR(256) NOT NULL,
    Url NVARCHAR(512) NOT NULL
);

CREATE TABLE MVCRoute (
    routeID INTEGER PRIMARY KEY,
    routeName VARCHAR(50) NOT NULL,
    routePattern VARCHAR(50) NOT NULL,
    routeIsActive BIT NOT NULL,
    routeOrder INT NOT NULL
);

CREATE TABLE MVCRouteParams (
    paramID INTEGER PRIMARY KEY,
    routeID INT NOT NULL REFERENCES MVCRoute (routeID),
    paramKey VARCHAR(50) NOT NULL,
    paramValue VARCHAR(255),
    paramConstraint VARCHAR(255) NOT NULL,
    paramDataType VARCHAR(50) NOT NULL
);
