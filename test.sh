#!/bin/bash
# Builds and starts the sites, makes its own users and project versions, and checks each job over HTTP.
cd "$(dirname "$0")" && bash start.sh > /dev/null || exit 1
trap 'bash start.sh stop; service mariadb stop > /dev/null' EXIT
png=iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==
read vid novid < <(mariadb -N visualinsight <<SQL | xargs
DELETE FROM users WHERE email LIKE '%@test';
INSERT INTO users (email, password, usertype, firstname, lastname, organization, refcode) VALUES
    ('owner@test', SHA2('pw1', 256), 2, 'Olga', 'Owner', 'Acme', 'REF1'), ('member@test', SHA2('pw2', 256), 4, 'Max', 'Member', 'Acme', NULL),
    ('other@test', SHA2('pw3', 256), 2, 'Otto', 'Other', 'Globex', 'REF3'), ('admin@test', SHA2('pw4', 256), 8, 'Ada', 'Admin', 'HQ', NULL);
INSERT INTO project (projectname) VALUES ('Skyscraper Tower');
INSERT INTO projectstage (projectid, projectstagename) VALUES (LAST_INSERT_ID(), 'Design');
SET @stage = LAST_INSERT_ID();
INSERT INTO projectversion (stageid, image, comments) VALUES (@stage, 'data:image/png;base64,$png',
    '[{"note":"Check the beam","x":0.25,"y":0.5,"id":1},{"note":"Move <Door A>","x":0.75,"y":0.8,"id":2}]');
SELECT LAST_INSERT_ID();
INSERT INTO projectversion (stageid, image) VALUES (@stage, 'data:image/png;base64,$png');
SELECT LAST_INSERT_ID();
SQL
)
base=http://localhost:54808 jar=run/cookies body=run/body passed=0 failed=0
check() { # name condition...
    if eval "${@:2}"; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1"; fi
}
has() { for text; do grep -q -- "$text" $body || return 1; done; }
get() { curl -s -b $jar -c $jar -L -o $body -w '%{url_effective}' "$base/$1"; }
redirect() { curl -s -b $jar -o /dev/null -w '%{redirect_url}' "$base/$1"; }
post() { # page field=value...: submits the page's form with its view state
    local url=$base/$1 data=(); shift
    for field in "$@" $(curl -s -b $jar -c $jar "$url" | sed -n 's/.*name="\(__[A-Z]*\)" id="[^"]*" value="\([^"]*\)".*/\1=\2/p'); do
        data+=(--data-urlencode "$field")
    done
    curl -s -b $jar -c $jar -L -o $body -w '%{url_effective}' "${data[@]}" "$url"
}
signin() { rm -f $jar; post login.aspx txtEmail=$1 txtPassword=$2 btnLogin=x; }
pdf() { curl -s -L -D run/headers -o run/export.pdf "http://localhost:54809/HtmlTemplateTest.aspx$1" && pdftotext run/export.pdf $body; }

check "owner signs in to a dashboard of their organisation" \
    '[ $(signin owner@test pw1) = $base/dashboard.aspx ] && has "Olga Owner, Acme" owner@test member@test && ! has other@test'
check "a wrong password stays on login.aspx" '[ $(signin owner@test bad) = $base/login.aspx ] && has "Invalid email or password"'
check "a signed-in owner opening admin.aspx is sent to login.aspx" '[ $(signin owner@test pw1 > /dev/null; redirect admin.aspx) = $base/login.aspx ]'
check "sign-out ends the session" '[ $(get login.aspx?type=logout > /dev/null; get dashboard.aspx) = $base/login.aspx ]'
check "no session: dashboard.aspx sends to login.aspx" '[ $(rm $jar; redirect dashboard.aspx) = $base/login.aspx ]'
check "administrator signs in to the owners" '[ $(signin admin@test pw4) = $base/admin.aspx ] && has "Ada Admin" owner@test other@test && ! has member@test'
check "a referral link holds its user" '[ $(rm $jar; get login.aspx?ref=REF1) = $base/login.aspx?ref=REF1 ] && has "hdnRefUser.*owner@test"'
check "an unknown referral code goes to expired.aspx" '[ $(get login.aspx?ref=NONE) = $base/expired.aspx ] && has "link has expired"'
check "a forgotten-password link sets a new password once" \
    '[ $(get forgotpassword.aspx?ref=REF3) = $base/forgotpassword.aspx?ref=REF3 ] && has "hdnUserID\" value=\"[1-9]" &&
     [ $(post forgotpassword.aspx?ref=REF3 txtPassword=new3 btnReset=x) = $base/login.aspx ] &&
     [ $(signin other@test new3) = $base/dashboard.aspx ] && [ $(signin other@test pw3) = $base/login.aspx ] &&
     [ $(get forgotpassword.aspx?ref=REF3) = $base/expired.aspx ]'
check "a forgotten-password page without a code goes to expired.aspx" '[ $(get forgotpassword.aspx) = $base/expired.aspx ]'
check "a version exports as a PDF with its bubbles and notes" \
    'pdf "?vid=$vid&v=3" && grep -q "Content-Type: application/pdf" run/headers && grep -q "filename=Skyscrape_Design_Version3.pdf" run/headers &&
     has "Skyscraper Tower" "Version 3" "^1$" "^2$" "1 Check the beam" "2 Move <Door A>"'
check "a version without notes says so" 'pdf "?vid=$novid&v=1" && has "Notes has not been added"'
check "an unknown vid says invalid link" 'pdf "?vid=0&v=1" && has "invalid link"'
check "an export without vid and v says invalid link" 'pdf "" && has "invalid link" && ! has "{{"'
echo "$passed passed, $failed failed"
[ $failed = 0 ]
