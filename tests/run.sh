#!/bin/bash
# The README's test command: builds and starts the site (start.sh), then checks its pages over HTTP
# on products of level 900, which it prepares in the site's database. Run as root.
cd "$(dirname "$0")/.."
./start.sh > /dev/null || exit 1
site=http://127.0.0.1:8080
level=900
saved=src/Resources/Shop/WelcomeImage
pass=0
fail=0

ok() { local name=$1; shift; if "$@"; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAIL: $name"; fi; }
has() { local text=$1 pattern; shift; for pattern; do grep -q -- "$pattern" <<< "$text" || return 1; done; }
sql() { mariadb -N welcomeimage -e "$1"; }
row() { sql "SELECT ProductIDList, Ordering, IFNULL(ImageFileName, 'NULL') FROM welcomeimage WHERE WelcomeImageID = $1 AND ProductLevelID = $level"; }
# post QUERY [curl args]: loads the page's form, then submits it with its hidden fields, as a browser does, and the given fields
post() {
    local url="$site/addWelcomeImage.aspx?$1" fields=() name value; shift
    while read -r name value; do fields+=(--form-string "$name=$value"); done < <(curl -s "$url" |
        sed -n 's/.*type="hidden" name="\([^"]*\)" id="[^"]*" value="\([^"]*\)".*/\1 \2/p')
    curl -s -o /dev/null -w '%{http_code} %{redirect_url}' "${fields[@]}" --form-string btnSubmit=Save "$@" "$url"
}

sql "DELETE FROM welcomeimage WHERE ProductLevelID = $level; DELETE FROM products WHERE ProductLevelID = $level;
    INSERT INTO products VALUES (9001, $level, 'Coffee'), (9002, $level, 'Tea'), (9003, $level, 'Cake')"
rm -f $saved/test_pic.png $saved/notes.txt "$saved/a<b>.png"
id=$(( $(sql "SELECT IFNULL(MAX(WelcomeImageID), 0) FROM welcomeimage") + 1 ))

page=$(curl -s "$site/addWelcomeImage.aspx?page=add&productLevelId=$level")
ok "add page shows its label and the next ID" has "$page" "Welcome Image ID</span>.*value=\"$id\""
ok "add page lists the level's products" has "$page" 'value="9003" /><label for="chkListMenu_2">Cake'
result=$(post "page=add&productLevelId=$level" --form-string txtWelcomeImageID=$id --form-string txtItemOrder=5 \
    --form-string 'chkListMenu$0=9001' --form-string 'chkListMenu$2=9003' -F "txtImageLink1=@src/images/icon_close.png;filename=test pic.png")
ok "add redirects to the list" [ "$result" = "302 $site/listWelcomeImage.aspx?productLevelId=$level" ]
ok "add stores the row" [ "$(row $id)" = "9001,9003	5	test_pic.png" ]
ok "add saves the picture" cmp -s src/images/icon_close.png $saved/test_pic.png
ok "list shows the row with its edit link" has "$(curl -s "$site/listWelcomeImage.aspx?productLevelId=$level")" \
    "page=edit&amp;productLevelId=$level&amp;id=$id'>$id</a></td><td>test_pic.png</td><td>9001,9003</td><td>5<"

page=$(curl -s "$site/addWelcomeImage.aspx?page=edit&productLevelId=$level&id=$id")
ok "edit shows the stored ID and order" has "$page" "value=\"$id\" readonly=\"ReadOnly\" name=\"txtWelcomeImageID\"" 'value="5" name="txtItemOrder"'
ok "edit ticks the stored products" [ "$(grep -o 'checked="checked" value="900[0-9]"' <<< "$page" | tr -d '\n')" = 'checked="checked" value="9001"checked="checked" value="9003"' ]
ok "edit shows the picture" has "$page" "src='../Resources/Shop/WelcomeImage/test_pic.png'"
post "page=edit&productLevelId=$level&id=$id" --form-string txtItemOrder=7 --form-string 'chkListMenu$1=9002' > /dev/null
ok "edit without a new file keeps the picture" [ "$(row $id)" = "9002	7	test_pic.png" ]
post "page=edit&productLevelId=$level&id=$id&clearpic=1" --form-string txtItemOrder=7 --form-string 'chkListMenu$1=9002' > /dev/null
ok "clearpic drops the picture" [ "$(row $id)" = "9002	7	NULL" ]
ok "edit without a picture says so" has "$(curl -s "$site/addWelcomeImage.aspx?page=edit&productLevelId=$level&id=$id")" '"showImageName">No picture<'

post "page=add&productLevelId=$level" --form-string txtWelcomeImageID=$((id + 1)) --form-string txtItemOrder=1 \
    -F "txtImageLink1=@README.md;filename=notes.txt" > /dev/null
ok "a non-image upload is neither stored nor saved" [ "$(row $((id + 1)))" = "	1	" -a ! -e $saved/notes.txt ]

post "page=add&productLevelId=$level" --form-string txtWelcomeImageID=$((id + 2)) --form-string txtItemOrder=2 \
    -F "txtImageLink1=@src/images/icon_close.png;filename=a<b>.png" > /dev/null
post "page=edit&productLevelId=$level&id=$((id + 2))" --form-string txtItemOrder=2 > /dev/null
ok "a file name with markup is shown encoded and kept on edit" has "$(row $((id + 2)))
$(curl -s "$site/addWelcomeImage.aspx?page=edit&productLevelId=$level&id=$((id + 2))")$(curl -s "$site/listWelcomeImage.aspx?productLevelId=$level")" \
    '^	2	a<b>\.png$' '"showImageName">a&lt;b&gt;\.png&nbsp;' '<td>a&lt;b&gt;\.png</td>'

echo "$pass passed, $fail failed"
[ $fail = 0 ]
