#!/usr/bin/env bash
# Builds and starts the site through start.sh on a free loopback port, drives it with curl as a browser
# does (a GET, then postbacks with the page's hidden fields and drop-downs), and stops it.
set -u
cd "$(dirname "$0")"
port=8180
while (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null; do port=$((port + 1)); done
base=http://127.0.0.1:$port
PORT=$port ./start.sh > test.log 2>&1 &
server=$!
jar=$(mktemp)
trap 'kill $server; wait $server; rm -f "$jar"' EXIT
for i in $(seq 120); do curl -sf -o /dev/null "$base/About.aspx" && break; sleep 1; done
pass=0 fail=0
page=''

get() { page=$(curl -s -L -b "$jar" -c "$jar" "$base$1"); }

# What a browser posts from the page: its hidden fields and each drop-down's selected (else first) option.
fields() {
    grep -o '<input type="hidden" name="[^"]*" id="[^"]*" value="[^"]*"\|<select name="[^"]*"\|<option [^>]*value="[^"]*"' <<<"$page" |
        awk -F'"' '/^<input/ { print $4 "=" $8 } /^<select/ { s = $2; order[++n] = s }
            /^<option/ && (!(s in v) || /selected/) { v[s] = $(NF - 1) } END { for (i = 1; i <= n; i++) print order[i] "=" v[order[i]] }'
}

# post NAME=VALUE...: a postback of the page, the given fields replacing the page's own.
post() {
    local args=() field
    while IFS= read -r field; do
        [[ " ${*%%=*} " == *" ${field%%=*} "* ]] || args+=(--data-urlencode "$field")
    done < <(fields)
    for field; do args+=(--data-urlencode "$field"); done
    page=$(curl -s -b "$jar" -c "$jar" "${args[@]}" "$base/$(grep -o 'action="[^"]*"' <<<"$page" | cut -d'"' -f2)")
}

# choose COLUMN VALUE: picks VALUE in the column's drop-down, which posts back at once.
choose() {
    local name=$(grep -o "name=\"[^\"]*list$1\"" <<<"$page" | cut -d'"' -f2)
    post "__EVENTTARGET=$name" "$name=$2"
}

has() { grep -qF -- "$1" <<<"$page"; }
rows() { [ "$(grep -o '<td>[0-9]*</td>' <<<"$page" | tr -dc '0-9\n' | paste -sd' ')" = "$1" ]; }

check() {
    local label=$1
    shift
    if "$@"; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAIL: $label"; fi
}

# The site's pages inside Site.Master, with its links and the view switcher; friendly URLs serve them without
# their extension.
for name in About Contact; do
    get /$name.aspx
    check "$name page inside Site.Master" eval 'has "<h2>$name</h2>" && has "href=\"Contact\"" && has "Desktop view |" && ! has form1'
    get /$name
    check "/$name serves $name.aspx" has "<h2>$name</h2>"
done
# With redirects off, /About.aspx is served as requested.
check "/About.aspx is not redirected" [ "$(curl -s -o /dev/null -w '%{http_code}' "$base/About.aspx")" = 200 ]

# The view switcher: to the mobile view on Site.Mobile.Master and back.
switch() { get "$(grep -o 'href="/__FriendlyUrls_SwitchView[^"]*"' <<<"$page" | cut -d'"' -f2)"; }
get /Contact.aspx
switch
check "switch to mobile view" eval 'has "<h2>Contact</h2>" && has form1 && has "Mobile view | " && has "Switch to Desktop"'
switch
check "switch back to desktop view" eval 'has "<h2>Contact</h2>" && ! has form1 && has "Desktop view | "'

# Without a recorded choice the device decides; a recorded choice wins over the device.
phone="BlackBerry9700/5.0.0.351 Profile/MIDP-2.1 Configuration/CLDC-1.1"
check "a mobile device gets the mobile view unless desktop was chosen" eval \
    'curl -s -A "$phone" "$base/About" | grep -q "Mobile view |" && curl -s -A "$phone" -b "$jar" "$base/About" | grep -q "Desktop view |"'

# The employee grid.
get /
check "/ lists the employees and both filter lists" eval 'rows "1 2 3 4 5 6 7 8" &&
    [ "$(grep -o "<option value=\"[^\"]*\"" <<<"$page" | cut -d"\"" -f2 | paste -sd,)" = "1,2,3,4,5,6,7,8,Ella,John AND Smith,John OR Michael,John OR Smith,Michael,Smith" ]'
choose EmpName Smith
check "choosing Smith shows rows 2 and 3" rows "2 3"
choose EmpName "John OR Smith"
check "choosing John OR Smith shows row 1 only" rows "1"

get /
choose EmpId 5
check "choosing ID 5 shows Michael (5) only" eval 'rows "5" && has "<td>Michael</td>"'
choose EmpName Smith
check "the ID and name filters apply together" eval 'rows "" && has "selected=\"selected\" value=\"5\"" && has "selected=\"selected\" value=\"Smith\""'

post "$(grep -o 'name="[^"]*CommandItem[^"]*"' <<<"$page" | cut -d'"' -f2)=Clear filters"
check "ClearFilters shows all rows with both lists at their first item" eval 'rows "1 2 3 4 5 6 7 8" && has "<select" && ! has selected='

echo "$pass passed, $fail failed"
[ "$fail" = 0 ]
