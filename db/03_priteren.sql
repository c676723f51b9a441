-- The second database priteren that refreshhd.aspx (web/refreshhd.aspx.cs) opens with its
-- own connection string: the class lists xlb (sub-classes xlbid of a class lbid) and slb
-- (sub-sub-classes slbid of a sub-class xlbid). No rows.
CREATE DATABASE priteren
GO
USE priteren
GO
CREATE TABLE xlb (
    xlbid int IDENTITY(1,1) PRIMARY KEY,
    lbid int DEFAULT (0)
)
GO
CREATE TABLE slb (
    slbid int IDENTITY(1,1) PRIMARY KEY,
    xlbid int DEFAULT (0)
)
GO
