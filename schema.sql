-- VisualInsight's database: its tables and the stored procedures that the pages call.
CREATE DATABASE IF NOT EXISTS visualinsight;
CREATE USER IF NOT EXISTS 'visualinsight'@'localhost' IDENTIFIED BY 'visualinsight';
GRANT ALL ON visualinsight.* TO 'visualinsight'@'localhost';
USE visualinsight;

-- usertype 2: an organisation's owner (dashboard.aspx); 8: administrator (admin.aspx).
-- refcode: the code of the user's referral or forgotten-password link.
CREATE TABLE IF NOT EXISTS users (
    userid BIGINT UNSIGNED AUTO_INCREMENT PRIMARY KEY,
    email VARCHAR(255) NOT NULL UNIQUE,
    password CHAR(64) NOT NULL,
    usertype INT NOT NULL,
    firstname VARCHAR(100) NOT NULL,
    lastname VARCHAR(100) NOT NULL,
    organization VARCHAR(255) NOT NULL,
    refcode VARCHAR(64) UNIQUE
);

CREATE TABLE IF NOT EXISTS project (
    projectid BIGINT UNSIGNED AUTO_INCREMENT PRIMARY KEY,
    projectname VARCHAR(255) NOT NULL
);

CREATE TABLE IF NOT EXISTS projectstage (
    stageid BIGINT UNSIGNED AUTO_INCREMENT PRIMARY KEY,
    projectid BIGINT UNSIGNED NOT NULL REFERENCES project (projectid),
    projectstagename VARCHAR(255) NOT NULL
);

-- image: a data: URL; comments: a JSON array of {note, x, y, id}, x and y as fractions of the image's size.
CREATE TABLE IF NOT EXISTS projectversion (
    versionid BIGINT UNSIGNED AUTO_INCREMENT PRIMARY KEY,
    stageid BIGINT UNSIGNED NOT NULL REFERENCES projectstage (stageid),
    image LONGTEXT NOT NULL,
    comments TEXT
);

CREATE OR REPLACE PROCEDURE CheckUserLogin(email VARCHAR(255), password VARCHAR(255))
    SELECT u.userid, u.usertype, u.firstname, u.lastname, u.organization FROM users u
    WHERE u.email = email AND u.password = SHA2(password, 256);

CREATE OR REPLACE PROCEDURE GetUserDetailsByRefCode(refcode VARCHAR(64))
    SELECT u.userid, u.email, u.firstname, u.lastname, u.organization, u.usertype FROM users u WHERE u.refcode = refcode;

CREATE OR REPLACE PROCEDURE ResetPassword(userid BIGINT UNSIGNED, refcode VARCHAR(64), password VARCHAR(255))
    UPDATE users u SET u.password = SHA2(password, 256), u.refcode = NULL WHERE u.userid = userid AND u.refcode = refcode;

CREATE OR REPLACE PROCEDURE GetUserDetailsByOrg(organisation VARCHAR(255))
    SELECT u.userid, u.email, u.firstname, u.lastname, u.usertype FROM users u WHERE u.organization = organisation;

CREATE OR REPLACE PROCEDURE GetOwnerUsers()
    SELECT u.userid, u.email, u.firstname, u.lastname, u.organization FROM users u WHERE u.usertype = 2;

CREATE OR REPLACE PROCEDURE GetProjectVersion(versionid BIGINT UNSIGNED)
    SELECT p.projectname, s.projectstagename, v.image, v.comments FROM projectversion v
    JOIN projectstage s ON s.stageid = v.stageid JOIN project p ON p.projectid = s.projectid
    WHERE v.versionid = versionid;
